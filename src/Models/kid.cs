/*
 * Gallery row holding one path, listed by kids with the highest Id first.
 */
namespace Brownie.Models
{
    public partial class kid
    {
        public int Id { get; set; }
        public string path { get; set; }
    }
}
