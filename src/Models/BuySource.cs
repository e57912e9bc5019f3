/*
 * Explicit values start at 1, so the default value 0 names no member.
 */
namespace ValroZo.Models
{
    public enum BuySource
    {
        BuySelf = 1,
        AddBySponsor = 2
    }
}
