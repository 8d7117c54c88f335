/*
 * Order cancellation states. 0 means not cancelled, 1 and 2 record whether the customer or the
 * back office started it, 3 waits for the system, and 4 is cancelled.
 */
namespace Ixdenex.eShopCore.CommModels.Enums
{
    using System.ComponentModel.DataAnnotations;

    public enum OrderCancelState
    {
        [Display(Description="正常")]
        None = 0,
        [Display(Description="顾客提出")]
        InitiateByCustomer = 1,
        [Display(Description="后台提出")]
        InitiateByEmployee = 2,
        [Display(Description="待系统取消")]
        Cancelling = 3,
        [Display(Description = "已取消")]
        Cancelled = 4
    }
}
