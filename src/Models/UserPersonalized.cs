namespace ValroZo.Models
{
    /// <summary>
    /// 整个用户定制化内容
    /// </summary>
    public class UserPersonalized
    {
        /// <summary>
        /// 会议Id
        /// </summary>
        public int TaskId { get; set; }
        /// <summary>
        /// 签到点id
        /// </summary>
        public string CheckPointId { get; set; }

    }
}
