/*
 * Row passed unsorted to the Order view; path is its only field besides Id.
 */
namespace Brownie.Models
{
    public partial class package
    {
        public int Id { get; set; }
        public string path { get; set; }
    }
}
