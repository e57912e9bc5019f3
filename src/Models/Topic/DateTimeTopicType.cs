/*
 * Date is 0 and the default, and DateAndTime is its own value 2.
 */
namespace ValroZo.Models.Topic
{
    public enum DateTimeTopicType
    {
        Date = 0,
        Time = 1,
        DateAndTime = 2
    }
}
