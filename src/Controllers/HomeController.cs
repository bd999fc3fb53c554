/*
 * Serves the site's public pages. Every action clears the session entry "id". Each then does one
 * of three things: renders a view, lists rows from the shared data context with the highest Id
 * first, or saves a submitted form. The form handlers read raw request fields, store a Contact,
 * Order or comment row, and redirect to a listing action. SaveFeedback and AddOrder pass a status
 * text in the "error" route value, which contact and Order copy into ViewBag.Message. AddOrder
 * also emails the order details after saving it.
 */
using Brownie.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Web;
using System.Web.Mvc;

namespace Brownie.Controllers
{
    public class HomeController : Controller
    {
        /// <summary>
        /// One data context per controller instance, shared by all actions and released in Dispose,
        /// so every query must be read before the controller is disposed.
        /// </summary>
        private Database1Entities3 context = new Database1Entities3();
        public ActionResult Index()
        {
            // Every action here sets the session entry "id" to null, so it holds null after any
            // page of this controller is served.
            Session["id"] = null;
            return View();
        }

        public ActionResult portfolio_details()
        {
            Session["id"] = null;
            return View();
        }

        public ActionResult SaveFeedback()
        {
            Session["id"] = null;
            Models.Contact c = new Models.Contact();
            // Request[...] looks in the query string, form, cookies and server variables; a
            // missing field yields null, which is stored unchanged.
            string n = Request["name"];
            string e = Request["email"];
            string m = Request["msg"];

            c.name = n;
            c.email = e;
            c.message = m;

            context.Contacts.Add(c);
            // SaveChanges writes the new Contact row before the redirect; if it throws, no
            // redirect happens.
            context.SaveChanges();
            // contact receives this text as its error parameter and shows it through
            // ViewBag.Message.
            return RedirectToAction("contact", new { error = "Thanks for your feedback" });
        }

        public ActionResult Order(string error = "")
        {
            Session["id"] = null;
            ViewBag.Message = error;
            // Packages come back in whatever order the database returns, unlike the galleries
            // below, which sort by Id descending.
            return View(context.packages.ToList());
        }

        public ActionResult AddOrder()
        {
            Models.Order c = new Models.Order();
            Session["id"] = null;
            string n = Request["name"];
            string ph = Request["phone"];
            string m = Request["msg"];
            string cat = Request["cat"];
            // Server local time formatted with the current culture and stored as text, so the
            // stored format depends on the server's culture settings.
            string date = System.DateTime.Now.ToString();
            string pack = Request["pkg"];

            c.Name = n;
            c.Contact_num = ph;
            c.Message = m;
            c.category = cat;
            c.package = pack;
            c.Time = date;

            context.Orders.Add(c);
            // The order is saved before any mail is attempted, so a failed send never removes the
            // stored order.
            context.SaveChanges();

            string FromMail = "sender@studio.example";
            string FromMailPwd = "YOUR_SMTP_PASSWORD";
            try
            {
                var loginInfo = new NetworkCredential(FromMail, FromMailPwd);
                using (var msg = new SmtpClient())
                {
                    // The host comes from the SmtpHost app setting; port 587 with EnableSsl uses
                    // STARTTLS, and Timeout 10000 means Send gives up after 10 seconds.
                    msg.Host = System.Configuration.ConfigurationManager.AppSettings["SmtpHost"];
                    msg.Port = 587;
                    msg.EnableSsl = true;
                    msg.DeliveryMethod = SmtpDeliveryMethod.Network;
                    msg.Credentials = loginInfo;
                    msg.Timeout = 10000;
                    // The body lists the saved fields one per line, reusing the raw cat and pack
                    // values and the same date string stored in Time.
                    using (MailMessage message = new MailMessage(FromMail, "orders@studio.example", "Order", "Name: " + c.Name + "\nContact: " + c.Contact_num + "\nAdditional Information: " + c.Message + "\nCategory: " + cat+ " \nPackage: " + pack+ " \nDate: "+date))
                    {
                        msg.Send(message);
                    }
                }
                Console.WriteLine("Email Sent");

            }
            catch (Exception e)
            {
                // Any exception from setting up or sending mail is only written to the console,
                // and the user is still told the order was placed.
                Console.WriteLine("Could not end email\n\n" + e.ToString());
            }

            // Order receives this text as its error parameter and puts it in ViewBag.Message above
            // the package list.
            return RedirectToAction("Order", new { error = "Your order has been placed" });
        }

        public ActionResult contact(string error = "")
        {
            Session["id"] = null;
            ViewBag.Message = error;
            return View();
        }

        public ActionResult aboutus()
        {
            Session["id"] = null;
            // Sorted by Id descending, e.g. Ids 1, 3, 2 are shown as 3, 2, 1. The foreach runs the
            // query here, while the context is still open.
            var posts = (from n in context.comments
                         orderby n.Id descending
                         select n);
            List<comment> cmnt = new List<comment>();
            foreach (comment c in posts)
            {
                cmnt.Add(c);
            }
            return View(cmnt);
        }

        public ActionResult Addcomment()
        {
            Session["id"] = null;
            string nam = Request["name"];
            string cmt = Request["cmnt"];
            comment com = new comment();
            com.name = nam;
            com.comment1 = cmt;

            context.comments.Add(com);
            context.SaveChanges();
            // Redirecting to aboutus reloads the list, so the new comment appears with the rest.
            return RedirectToAction("aboutus");
        }

        public ActionResult Wedding()
        {
            Session["id"] = null;
            // Same pattern as aboutus: rows are sorted by Id descending and copied into a list
            // before the view renders.
            var posts = (from n in context.Weddings
                         orderby n.Id descending
                         select n);
            List<Wedding> wed = new List<Wedding>();
            foreach (Wedding c in posts)
            {
                wed.Add(c);
            }

            return View(wed);
        }

        /// <summary>
        /// Layout pieces returned as partial views without a model; each still clears the session
        /// entry "id".
        /// </summary>
        public ActionResult _slider()
        {
            Session["id"] = null;
            return PartialView();
        }
        public ActionResult _header()
        {
            Session["id"] = null;
            return PartialView();
        }
        public ActionResult _footer()
        {
            Session["id"] = null;
            return PartialView();
        }

        public ActionResult kids()
        {
            Session["id"] = null;
            // Each gallery action below repeats the Id-descending query and list copy for its own
            // table.
            var posts = (from n in context.kids
                         orderby n.Id descending
                         select n);
            List<kid> kd = new List<kid>();
            foreach (kid c in posts)
            {
                kd.Add(c);
            }
            return View(kd);
        }

        public ActionResult Events()
        {
            Session["id"] = null;
            var posts = (from n in context.Events
                         orderby n.Id descending
                         select n);
            List<Event> evt = new List<Event>();
            foreach (Event c in posts)
            {
                evt.Add(c);
            }
            return View(evt);
        }
        public ActionResult Brand()
        {
            Session["id"] = null;
            var posts = (from n in context.brands
                         orderby n.Id descending
                         select n);
            List<brand> brd = new List<brand>();
            foreach (brand c in posts)
            {
                brd.Add(c);
            }
            return View(brd);
        }

        public ActionResult Product()
        {
            Session["id"] = null;
            var posts = (from n in context.products
                         orderby n.Id descending
                         select n);
            List<product> prod = new List<product>();
            foreach (product c in posts)
            {
                prod.Add(c);
            }
            return View(prod);
        }

        public ActionResult Portrait()
        {
            Session["id"] = null;
            var posts = (from n in context.portraits
                         orderby n.Id descending
                         select n);
            List<portrait> prt = new List<portrait>();
            foreach (portrait c in posts)
            {
                prt.Add(c);
            }
            return View(prt);
        }

        protected override void Dispose(bool disposing)
        {
            // disposing is true on an explicit Dispose call; only then is the data context
            // released, before base cleanup.
            if (disposing)
            {
                context.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
