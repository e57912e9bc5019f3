/*
 * Each status has a Description attribute holding its Chinese label. The values run from 0 to 4 in
 * order, from PendingSubmission to TradeFinished.
 */
using System.ComponentModel;

namespace ValroZo.Models
{
    public enum OrderStatus
    {
        [Description("待提交")]
        PendingSubmission = 0, // 待提交
        [Description("待审核")]
        PendingAudit, // 待审核
        [Description("待付款")]
        WaitingForPayment, // 待付款
        [Description("交易关闭")]
        TradeCanceled, // 交易关闭
        [Description("已完成")]
        TradeFinished, // 完成
    }
}
