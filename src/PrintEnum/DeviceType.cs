/*
 * Implicit values run from LPT 0 to TCP 3, and FunMain stores PrintType as this number.
 */
namespace ValroZo.PrintEnum
{
    public enum DeviceType
    {
        LPT,
        COM,
        DRV,
        TCP
    }
}
