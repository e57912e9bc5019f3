/*
 * Property bag with no logic; Role and TaskId are integers, the other fields are strings.
 */
namespace ValroZo.Entity
{
    /// <summary>
    /// 本地保存的登录用户
    /// </summary>
    public class LoginModel
    {
        public string Code { get; set; }
        public string Pwd { get; set; }
        public int Role { get; set; }
        public int TaskId { get; set; }
        public string PointId { get; set; }
    }
}
