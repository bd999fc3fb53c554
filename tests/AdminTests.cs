/*
 * Drives each admin gallery through its add, update and delete actions and checks the admin list
 * and the public gallery page after each step. One table row per gallery supplies the differing
 * action names, public page and image folder, so both theories run once per row. Each test logs in
 * and loads the list page so Site can pick up an anti-forgery token from it. It then uploads files
 * with unique names, reads record ids back out of delete links with IdAfter, and deletes what it
 * added at the end.
 */
using System.Collections.Generic;
using System.Net;
using Xunit;

namespace Brownie.Tests
{
    public class AdminTests
    {
        // list page, add, delete, update page, update action, public page, folder
        public static readonly TheoryData<string, string, string, string, string, string, string> Galleries = new TheoryData<string, string, string, string, string, string, string>
        {
            { "Addwed", "wed", "deletewed", "UpdateWed", "updateW", "Wedding", "wedding/zoom" },
            { "kids", "addkids", "deletekid", "Updatekid", "updatek", "kids", "kids" },
            { "brand", "addbrand", "deletebrand", "UpdateBrand", "updateB", "Brand", "brand" },
            { "portrait", "addportrait", "deleteportrait", "UpdatePort", "updateP", "Portrait", "portrait" },
            { "events", "addEvent", "deleteEvent", "UpdateEvent", "updateE", "Events", "Event" },
            { "product", "addproduct", "deleteproduct", "UpdateFine", "updateF", "Product", "product" },
        };

        /// <summary>
        /// Each row maps one gallery to its URLs. For example, row "events" posts to
        /// /Admin/addEvent, expects files under /Content/images/Event/ and checks the public page
        /// /Home/Events.
        /// </summary>
        [Theory, MemberData(nameof(Galleries))]
        public void GalleryImageIsAddedUpdatedAndDeleted(string list, string add, string delete, string updatePage, string update, string gallery, string folder)
        {
            var site = new Site();
            site.Login();
            site.Get("/Admin/" + list);
            // Unique names keep each run clear of images stored by earlier runs, which the
            // duplicate check would otherwise refuse.
            string first = Site.Unique("a") + ".png", second = Site.Unique("b") + ".jpg";
            var page = site.Upload("/Admin/" + add, first);
            // A successful add redirects back to the list page, which must already show the new
            // image's path.
            Assert.Equal("/Admin/" + list, site.Url.AbsolutePath);
            Assert.Contains("/Content/images/" + folder + "/" + first, page);
            // A fresh Site has no session, so this checks that the image is visible to anonymous
            // visitors on the public page.
            Assert.Contains("/Content/images/" + folder + "/" + first, new Site().Get("/Home/" + gallery));

            // The id is taken from the first delete link after the file name, so it belongs to the
            // row just added.
            var id = Site.IdAfter(page, first, delete);
            Assert.Contains("value=\"" + id + "\"", site.Get("/Admin/" + updatePage + "/" + id));
            // The update action receives the record id as a form field and replaces that record's
            // image. The returned page must show the new name and no longer the old one.
            page = site.Upload("/Admin/" + update, second, new Dictionary<string, string> { ["id"] = id });
            Assert.Contains(second, page);
            Assert.DoesNotContain(first, page);
            Assert.Contains(second, new Site().Get("/Home/" + gallery));

            // A GET on the delete action must return 404, so only the POST below deletes. Status
            // bypasses Read, so it neither asserts 200 nor updates the token.
            Assert.Equal(HttpStatusCode.NotFound, site.Status("/Admin/" + delete + "/" + id));
            Assert.DoesNotContain(second, site.Post("/Admin/" + delete + "/" + id));
        }

        [Theory, MemberData(nameof(Galleries))]
        public void GalleryRefusesWrongUploads(string list, string add, string delete, string updatePage, string update, string gallery, string folder)
        {
            var site = new Site();
            site.Login();
            site.Get("/Admin/" + list);
            // A .txt name must be refused with the image-only message. The file body is the same
            // fixed bytes as for images, so only the name differs.
            Assert.Contains("Only image files can be uploaded!", site.Upload("/Admin/" + add, Site.Unique("notes") + ".txt"));

            var name = Site.Unique("twice") + ".png";
            var page = site.Upload("/Admin/" + add, name);
            // Adding the same file name a second time must be refused.
            Assert.Contains("Image already exist!", site.Upload("/Admin/" + add, name));

            string other = Site.Unique("other") + ".png", otherId = Site.IdAfter(site.Upload("/Admin/" + add, other), other, delete);
            // Updating a different record to a name another record already uses is refused as
            // well.
            Assert.Contains("Image already exist!", site.Upload("/Admin/" + update, name, new Dictionary<string, string> { ["id"] = otherId }));

            var id = Site.IdAfter(page, name, delete);
            // An update with a non-image name must send the browser back to that record's update
            // page and leave the stored name unchanged in the list.
            site.Upload("/Admin/" + update, Site.Unique("notes") + ".txt", new Dictionary<string, string> { ["id"] = id });
            Assert.Equal("/Admin/" + updatePage + "/" + id, site.Url.AbsolutePath);
            Assert.Contains(name, site.Get("/Admin/" + list));
            site.Post("/Admin/" + delete + "/" + id);
            site.Post("/Admin/" + delete + "/" + otherId);
        }

        [Fact]
        public void PackageShowsOnOrderPageAndIsDeleted()
        {
            var site = new Site();
            site.Login();
            site.Get("/Admin/package");
            var name = Site.Unique("pkg") + ".png";
            // Packages have their own actions outside the table. A package must appear on the
            // public order page both as an image and as an option labelled with its record id, so
            // id 12 gives "<option>Package 12</option>".
            var page = site.Upload("/Admin/addpkg", name);
            Assert.Contains("Image already exist!", site.Upload("/Admin/addpkg", name));
            Assert.Contains("/Content/images/pkg/" + name, page);
            var id = Site.IdAfter(page, name, "deletepkg");
            var order = new Site().Get("/Home/Order");
            Assert.Contains("/Content/images/pkg/" + name, order);
            Assert.Contains("<option>Package " + id + "</option>", order);

            Assert.DoesNotContain(name, site.Post("/Admin/deletepkg/" + id));
        }

        [Fact]
        public void UpdatePortraitKeepsTheAdminLoggedIn()
        {
            var site = new Site();
            site.Login();
            site.Get("/Admin/portrait");
            string first = Site.Unique("a") + ".png", second = Site.Unique("b") + ".png";
            var id = Site.IdAfter(site.Upload("/Admin/addportrait", first), first, "deleteportrait");
            // This posts to updateportrait rather than the updateP action from the table. It
            // passes only if the response is the admin page showing the new name rather than the
            // login page.
            Assert.Contains(second, site.Upload("/Admin/updateportrait", second, new Dictionary<string, string> { ["id"] = id }));
            site.Post("/Admin/deleteportrait/" + id);
        }

        [Fact]
        public void OrdersAfterAPublicPageGoBackToLogin()
        {
            var site = new Site();
            site.Login();
            // Visiting a public page after login must end admin access here, so the orders page
            // then redirects to the login page.
            site.Get("/Home/Order");
            site.Get("/Admin/orders");
            Assert.Equal("/Admin", site.Url.AbsolutePath);
        }
    }
}
