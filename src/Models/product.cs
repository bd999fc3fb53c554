/*
 * Gallery row holding one path, listed by Product with the highest Id first.
 */
namespace Brownie.Models
{
    public partial class product
    {
        public int Id { get; set; }
        public string path { get; set; }
    }
}
