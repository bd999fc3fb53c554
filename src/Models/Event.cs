/*
 * Gallery row holding one path, listed by Events with the highest Id first.
 */
namespace Brownie.Models
{
    public partial class Event
    {
        public int Id { get; set; }
        public string path { get; set; }
    }
}
