/*
 * Return and refund processing states, each with a Chinese Display description: awaiting review,
 * approved and receiving goods, refunding, cancelled, completed and abnormal. Closed is 9 and
 * RefundAbnormal is 4, so the values are not in declared order.
 */
using System.ComponentModel.DataAnnotations;

namespace Ixdenex.eShopCore.CommModels.Enums
{
    public enum OrderReturnProcessType
    {
        [Display(Description = "提出退货或退款申请,待审核")]
        Confirming = 0x0,
        [Display(Description = "已审核,收货中")]
        ConfirmReceipt = 1,
        [Display(Description = "退款中")]
        RefundDeduct = 2,
        [Display(Description = "已取消")]
        Cancellation = 3,
        [Display(Description = "已完成")]
        Closed = 9,
        [Display(Description = "异常")]
        RefundAbnormal = 4

    }
}
