/*
 * Checks the admin login gate through Site against the running site. Correct credentials open the
 * main page with a logout link, and a wrong name or password shows an error. An admin page
 * requested without a live session redirects to the login page at /Admin.
 */
using Xunit;

namespace Brownie.Tests
{
    public class AdminLoginTests
    {
        [Fact]
        public void RightLoginReachesMainAndLogoutEndsTheSession()
        {
            var site = new Site();
            // Login with no arguments uses the default admin name and password, and Url shows the
            // page reached after redirects.
            var main = site.Login();
            Assert.Equal("/Admin/main", site.Url.AbsolutePath);
            Assert.Contains("href=\"/Admin/Logout\"", main);

            site.Get("/Admin/Logout");
            // After logout, the same cookie jar must no longer open main, so the redirect lands on
            // /Admin.
            site.Get("/Admin/main");
            Assert.Equal("/Admin", site.Url.AbsolutePath);
        }

        [Fact]
        public void WrongLoginShowsTheError()
        {
            var site = new Site();
            Assert.Contains("Email or password is Incorrect", site.Login("siteadmin", "wrong"));
            // A wrong password with the right name and a right password with a wrong name must
            // give the same message.
            Assert.Contains("Email or password is Incorrect", site.Login("someone", "CHANGE_ME_PASSWORD"));
            site.Get("/Admin/main");
            Assert.Equal("/Admin", site.Url.AbsolutePath);
        }

        [Fact]
        public void AdminPageWithoutLoginGoesBackToLogin()
        {
            var site = new Site();
            site.Get("/Admin/kids");
            Assert.Equal("/Admin", site.Url.AbsolutePath);
            // Visiting a public page grants no access, so the second attempt must redirect too.
            site.Get("/Home/Index");
            site.Get("/Admin/kids");
            Assert.Equal("/Admin", site.Url.AbsolutePath);
        }
    }
}
