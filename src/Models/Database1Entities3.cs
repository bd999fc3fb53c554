/*
 * Entity Framework Core context that exposes one table per gallery, order, package, comment and
 * message entity and connects to PostgreSQL through Npgsql. Global.asax creates one at start-up to
 * build the schema and disposes it afterwards.
 */
using System.Configuration;
using Microsoft.EntityFrameworkCore;

namespace Brownie.Models
{
    public partial class Database1Entities3 : DbContext
    {
        public DbSet<Wedding> Weddings { get; set; }
        public DbSet<kid> kids { get; set; }
        public DbSet<Order> Orders { get; set; }
        public DbSet<Delivered> Delivereds { get; set; }
        public DbSet<Contact> Contacts { get; set; }
        public DbSet<brand> brands { get; set; }
        public DbSet<portrait> portraits { get; set; }
        public DbSet<Event> Events { get; set; }
        public DbSet<product> products { get; set; }
        public DbSet<comment> comments { get; set; }
        public DbSet<package> packages { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // The connection string named "Database1Entities3" must exist in the application's
            // configuration. If it is missing, the indexer yields null and this line throws before
            // any query runs.
            optionsBuilder.UseNpgsql(ConfigurationManager.ConnectionStrings["Database1Entities3"].ConnectionString);
        }
    }
}
