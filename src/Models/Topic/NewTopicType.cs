namespace ValroZo.Models.Topic
{
    /// <summary>
    /// The explicit codes select the question kind. Keep them stable.
    /// </summary>
    public enum NewTopicType
    {
        SingleBlankFilling = 0, // 单项填空
        MultiBlankFilling = 1, // 多项填空
        SingleChoice = 2, // 单选
        MultiChoice = 3, // 多选
        Photographs = 4, // 拍照
        DateTime = 5, // 日期时间
        Region = 6, // 区域
    }
}
