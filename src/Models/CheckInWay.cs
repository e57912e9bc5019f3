/*
 * Implicit values are Online 0 and Weixin 1, so Online is the default.
 */
namespace ValroZo.Models
{
    public enum CheckinWay
    {
        Online,
        Weixin
    }
}
