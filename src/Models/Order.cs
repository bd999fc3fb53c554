/*
 * Row written by AddOrder; Time holds the order moment as culture-formatted text, not a date type.
 */
namespace Brownie.Models
{
    public partial class Order
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Contact_num { get; set; }
        public string Message { get; set; }
        public string Time { get; set; }
        public string category { get; set; }
        public string package { get; set; }
    }
}
