/*
 * Codes jump from 2 to 10, so 3 to 9 name no member.
 */
namespace ValroZo.PrintEnum
{
    public enum CustomTopicType
    {
        TXT = 1,
        IMG = 2,
        QRCODE = 10,
        CUSTOMTAG = 11,
        CUSTOMIMG = 12,
    }
}
