/*
 * Entity for a visitor's message, holding a name, email address and message text.
 */
namespace Brownie.Models
{
    public partial class Contact
    {
        /// <summary>
        /// By Entity Framework convention, a property named Id becomes the primary key.
        /// </summary>
        public int Id { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string message { get; set; }
    }
}
