/*
 * Row added by Addcomment; the text sits in comment1, and aboutus lists rows by Id descending.
 */
namespace Brownie.Models
{
    public partial class comment
    {
        public int Id { get; set; }
        public string name { get; set; }
        public string comment1 { get; set; }
    }
}
