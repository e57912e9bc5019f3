namespace ValroZo.Models.Topic
{
    /// <summary>
    ///     区域类型
    /// </summary>
    public enum RegionTopicType
    {
        /// <summary>
        /// The explicit numbers identify each region granularity, so keep them fixed.
        /// </summary>
        Country = 0, // 国家
        CountryProvince = 1, // 国家/省
        ProvinceCity = 2, // 省/市
    }
}
