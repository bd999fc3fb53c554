/*
 * Checks the pages visitors use and the admin screens that manage what they submit: home page
 * links, feedback, orders with their mail, and comments. Each test submits unique text as an
 * anonymous visitor. It then logs in on the same Site and finds the entry's id in the admin list
 * with IdAfter to delete or move it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Brownie.Tests
{
    public class PublicTests
    {
        [Fact]
        public void HomePageShowsSliderAndLinksToEveryPublicPage()
        {
            var page = new Site().Get("/");
            Assert.Contains("class=\"slider\"", page);
            // Each public action must be linked from the home page by an exact /Home/<action>
            // href.
            foreach (var action in new[] { "portfolio_details", "Wedding", "kids", "Events", "Brand", "Product", "Portrait", "Order", "contact", "aboutus" })
                Assert.Contains("href=\"/Home/" + action + "\"", page);
            Assert.Contains("<footer>", page);
            // portfolio_details is reached from the home page and must itself link on to the
            // wedding gallery.
            Assert.Contains("href=\"/Home/Wedding\"", new Site().Get("/Home/portfolio_details"));
        }

        [Fact]
        public void FeedbackIsStoredListedAndDeleted()
        {
            var site = new Site();
            var message = Site.Unique("feedback");
            // The form sends msg for the message text. No page has been read on this Site yet, so
            // the token field goes out as an empty string.
            var page = site.Post("/Home/SaveFeedback", new Dictionary<string, string> { ["name"] = "Ann", ["email"] = "ann@example.com", ["msg"] = message });
            Assert.Contains("Thanks for your feedback", page);

            site.Login();
            var list = site.Get("/Admin/feedback");
            Assert.Contains(message, list);
            // The id comes from the first Delfeedback link after the message, so it is this
            // entry's.
            Assert.DoesNotContain(message, site.Post("/Admin/Delfeedback/" + Site.IdAfter(list, message, "Delfeedback")));
        }

        [Fact]
        public void OrderIsMailedListedDeliveredAndRemoved()
        {
            var site = new Site();
            string delivered = Site.Unique("buyer"), removed = Site.Unique("buyer");
            foreach (var name in new[] { delivered, removed })
            {
                // Each order posts name, phone, message, category and package text. The package is
                // free text that this test only expects echoed back.
                var page = site.Post("/Home/AddOrder", new Dictionary<string, string> { ["name"] = name, ["phone"] = "0300", ["msg"] = "June", ["cat"] = "Wedding", ["pkg"] = "Package 7" });
                Assert.Contains("Your order has been placed", page);
            }
            // Each order is expected to leave a mail file in the folder. Single fails unless
            // exactly one file holds this buyer's unique name, so mails from other runs do not
            // interfere.
            var mail = Directory.GetFiles(Site.MailFolder()).Select(File.ReadAllText).Single(m => m.Contains("Name: " + delivered));
            Assert.Contains("Category: Wedding", mail);
            Assert.Contains("Package: Package 7", mail);

            site.Login();
            var orders = site.Get("/Admin/orders");
            Assert.Contains("<td>Package 7</td>", orders);
            // RemOrder drops an order outright, while DelOrder below moves it to the delivered
            // list, which is checked next.
            orders = site.Post("/Admin/RemOrder/" + Site.IdAfter(orders, removed, "RemOrder"));
            Assert.DoesNotContain(removed, orders);
            var done = site.Post("/Admin/DelOrder/" + Site.IdAfter(orders, delivered, "DelOrder"));
            Assert.DoesNotContain(delivered, done);

            var list = site.Get("/Admin/deliveredOrders");
            Assert.Contains(delivered, list);
            // Removing from the delivered list needs the id shown there, so it is read again from
            // that page.
            Assert.DoesNotContain(delivered, site.Post("/Admin/RemDelOrder/" + Site.IdAfter(list, delivered, "RemDelOrder")));
        }

        [Fact]
        public void CommentsShowNewestFirstAndCanBeRemoved()
        {
            var site = new Site();
            string first = Site.Unique("comment"), second = Site.Unique("comment");
            site.Post("/Home/Addcomment", new Dictionary<string, string> { ["name"] = "Ann", ["cmnt"] = first });
            var page = site.Post("/Home/Addcomment", new Dictionary<string, string> { ["name"] = "Bob", ["cmnt"] = second });
            // Each comment post redirects to the about page, which lists the comments.
            Assert.Equal("/Home/aboutus", site.Url.AbsolutePath);
            // Newest first means the second comment appears earlier in the page than the first.
            Assert.True(page.IndexOf(second) < page.IndexOf(first) && page.IndexOf(first) > 0);

            site.Login();
            var list = site.Get("/Admin/Showcomment");
            // Comments are removed from the admin Showcomment list by RemCmnt, using the id that
            // follows the comment text.
            Assert.DoesNotContain(first, site.Post("/Admin/RemCmnt/" + Site.IdAfter(list, first, "RemCmnt")));
        }
    }
}
