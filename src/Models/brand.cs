/*
 * Gallery row holding one path, listed by Brand with the highest Id first.
 */
namespace Brownie.Models
{
    public partial class brand
    {
        public int Id { get; set; }
        public string path { get; set; }
    }
}
