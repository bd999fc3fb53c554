/*
 * Gallery row holding one path, listed by Portrait with the highest Id first.
 */
namespace Brownie.Models
{
    public partial class portrait
    {
        public int Id { get; set; }
        public string path { get; set; }
    }
}
