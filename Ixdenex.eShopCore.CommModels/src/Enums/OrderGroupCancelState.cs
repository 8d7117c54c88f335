/*
 * Group cancel state reusing OrderCancelState's numbers, 0 for normal and 4 for cancelled.
 */
namespace Ixdenex.eShopCore.CommModels.Enums
{
    using System.ComponentModel.DataAnnotations;

    public enum OrderGroupCancelState
    {
        [Display(Description = "正常")]
        None = 0,
        [Display(Description = "已取消")]
        Cancelled = 4
    }
}
