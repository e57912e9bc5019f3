using System.Collections.Generic;

namespace ValroZo.Models
{
    public class Attendee
    {
        public string Id { get; set; }
        /// <summary>
        /// 会议Id
        /// </summary>
        public int TaskId { get; set; }
        /// <summary>
        /// 票类型id
        /// </summary>
        public string TicketId { get; set; }
        /// <summary>
        /// 票类型名称
        /// </summary>
        public string TicketTitle { get; set; }
        /// <summary>
        /// Decimal keeps ticket prices exact, with no binary rounding.
        /// </summary>
        public decimal Price { get; set; }
        /// <summary>
        /// 线上OR线下
        /// </summary>
        public BuySource BuySource { get; set; }
        /// <summary>
        /// 订单状态
        /// </summary>
        public OrderStatus Status { get; set; }
        /// <summary>
        /// 报名时间
        /// </summary>
        public string RegistrationTime { get; set; }
        /// <summary>
        /// 是否已经签到
        /// </summary>
        public bool IsCheckeIn { get; set; }
        /// <summary>
        /// 签到时间
        /// </summary>
        public string CheckInTime { get; set; }
        /// <summary>
        /// 签到码
        /// </summary>
        public string CheckInCode { get; set; }
        /// <summary>
        /// 签到操作的人
        /// </summary>
        public string CheckInUserId { get; set; }
        /// <summary>
        /// 微信昵称
        /// </summary>
        public string WeixinNickName { get; set; }
        public string WeixinHeadImg { get; set; }
        public string WeixinId { get; set; }



        /// <summary>
        /// 姓名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 联系电话
        /// </summary>
        public string Telephone { get; set; }
        /// <summary>
        /// 订单id
        /// </summary>
        public string OrderId { get; set; }
        /// <summary>
        /// 订单子项
        /// </summary>
        public string OrderItemId { get; set; }
        public string ChannelId { get; set; }
        public string ChannelName { get; set; }
        public string Remarks { get; set; }

        /// <summary>
        /// Separate from Status; an order may have a status yet fail verification.
        /// </summary>
        public bool VerfiyPassed { get; set; }
        /// <summary>
        /// 报名人来源
        /// </summary>
        public string SourcesId { get; set; }
        /// <summary>
        /// 是否屏蔽
        /// </summary>
        public bool Hide { get; set; }
        /// <summary>
        /// 当前买票人
        /// </summary>
        public string BuyerUserid { get; set; }
        /// <summary>
        /// 当前签到人
        /// </summary>
        public string HaveUserid { get; set; }

        /// <summary>
        /// Answers to registration questions; AttendeeObj copies this reference, not its contents.
        /// </summary>
        public Dictionary<string, string> RegistrationInfo { get; set; }
        /// <summary>
        /// 报名人来源0来源于网页报名1来源渠道2主办方分享3官方引入4手动添加5文件导入
        /// </summary>
        public int Source { get; set; }
    }
}
