/*
 * In is 0 and Out is 1, and None is 2, not zero.
 */
namespace ValroZo.Models.Topic
{
    public enum CheckinDirection
    {
        In = 0,
        Out = 1,
        None = 2
    }
}
