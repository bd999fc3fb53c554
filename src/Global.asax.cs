/*
 * At application start, creates the database from the Entity Framework model if needed, then
 * registers the URL routes.
 */
using System.Web;
using System.Web.Routing;
using Brownie.Models;

namespace Brownie
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            using (var db = new Database1Entities3())
            {
                // EnsureCreated builds the database and its tables only when the database does not
                // exist yet. It leaves an existing database as it is.
                db.Database.EnsureCreated();
            }
            RouteConfig.RegisterRoutes(RouteTable.Routes);
        }
    }
}
