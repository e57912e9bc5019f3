/*
 * Plain holder for a server reply: an untyped payload and a message.
 */
namespace ValroZo.Entity
{
    /// <summary>
    /// 服务器接口返回结果
    /// </summary>
    public class ApiResult
    {
        public object data { get; set; }
        public string msg { get; set; }
    }
}
