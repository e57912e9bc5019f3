/*
 * Plain data holder with a decimal price and no logic.
 */
namespace ValroZo.Models
{
    public class TicketDefine
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public decimal Price { get; set; }
    }
}
