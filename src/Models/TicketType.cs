namespace ValroZo.Models
{
    /// <summary>
    /// The implicit values, Free = 0 and Toll = 1, depend on the member order.
    /// </summary>
    public enum TicketType
    {
        Free, // 免票
        Toll, // 收费
    }
}
