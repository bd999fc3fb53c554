/*
 * Gallery row with separate thumbnail and zoom paths plus size text, sorted by Id descending.
 */
namespace Brownie.Models
{
    public partial class Wedding
    {
        public int Id { get; set; }
        public string paththumb { get; set; }
        public string pathzoom { get; set; }
        public string size { get; set; }
    }
}
