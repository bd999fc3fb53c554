/*
 * Drives the running site over HTTP as one visitor, with a single HttpClient and its own cookie
 * jar carrying the session. Every Get, Post and Upload passes through Read, which records the
 * final URL, requires status 200 and keeps any anti-forgery token for the next post. A new Site is
 * therefore a fresh anonymous visitor. Static helpers build unique names, pull ids out of pages
 * and locate the mail folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Brownie.Tests
{
    // A browser on the running site (started by ../start.sh): keeps cookies and follows redirects.
    public class Site
    {
        public const string Base = "http://127.0.0.1:8080";
        /// <summary>
        /// The handler follows redirects by default, and the cookie container keeps the login
        /// session between calls on this instance only.
        /// </summary>
        private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });

        public Uri Url { get; private set; }

        // The anti-forgery token of the last page that had a form with one; sent with each post.
        private string token;

        public string Get(string path) => Read(client.GetAsync(Base + path).Result);

        public HttpStatusCode Status(string path) => client.GetAsync(Base + path).Result.StatusCode;

        /// <summary>
        /// The form is copied before the token field is added, so the caller's dictionary is not
        /// changed. With no token captured yet, an empty value is sent.
        /// </summary>
        public string Post(string path, Dictionary<string, string> form = null) =>
            Read(client.PostAsync(Base + path, new FormUrlEncodedContent(new Dictionary<string, string>(form ?? new Dictionary<string, string>()) { ["__RequestVerificationToken"] = token ?? "" })).Result);

        public string Upload(string path, string fileName, Dictionary<string, string> form = null)
        {
            var content = new MultipartFormDataContent { { new StringContent(token ?? ""), "__RequestVerificationToken" } };
            foreach (var field in form ?? new Dictionary<string, string>())
                content.Add(new StringContent(field.Value), field.Key);
            // Every upload carries the same eight bytes, so only the file name and its extension
            // differ between uploads.
            content.Add(new ByteArrayContent(new byte[] { 0x89, 0x50, 0x4E, 0x47, 13, 10, 26, 10 }), "file", fileName);
            return Read(client.PostAsync(Base + path, content).Result);
        }

        public string Login(string name = "siteadmin", string password = "CHANGE_ME_PASSWORD") =>
            Post("/Admin/Admincheck", new Dictionary<string, string> { ["name"] = name, ["password"] = password });

        private string Read(HttpResponseMessage response)
        {
            // The request URI of the response's request is the address after any redirects, so Url
            // shows where a redirect landed.
            Url = response.RequestMessage.RequestUri;
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            var page = response.Content.ReadAsStringAsync().Result;
            // The pattern needs the attributes in exactly this order. A token in another layout is
            // not picked up, and the previous token stays.
            var found = Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"");
            if (found.Success) token = found.Groups[1].Value;
            return page;
        }

        // The id in the first link or form to /Admin/<action>/<id> after marker in the page.
        public static string IdAfter(string page, string marker, string action) =>
            Regex.Match(page, Regex.Escape(marker) + @"[\s\S]*?/Admin/" + action + @"/(\d+)").Groups[1].Value;

        /// <summary>
        /// Appends the first eight hex digits of a new GUID, so Unique("a") gives something like
        /// "a3f9c0e1b". The N format has no dashes.
        /// </summary>
        public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

        // The folder that the SMTP stand-in writes each mail into.
        public static string MailFolder()
        {
            // Walks up from the test binary folder to the first folder holding start.sh. If none
            // does, dir becomes null and the loop throws.
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "start.sh"))) dir = dir.Parent;
            // For a root holding start.sh, the result is <root>/.run/mail.
            return Path.Combine(dir.FullName, ".run", "mail");
        }
    }
}
