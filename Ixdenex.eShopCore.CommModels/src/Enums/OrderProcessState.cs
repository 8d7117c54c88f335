/*
 * Order processing stages, labelled through Display Description, where declaration order and
 * numeric order differ. Payment is declared first but holds 5, between Accepted 4 and
 * ConfirmReceipt 6, and Refund is 40. Enum.GetValues lists by value, so it yields Confirming
 * first, and comparing values does not follow the declaration order.
 */
namespace Ixdenex.eShopCore.CommModels.Enums
{
    using System.ComponentModel.DataAnnotations;
    using System.Security.Cryptography;

    public enum OrderProcessState
    {
        [Display(Description="待付款")]
        Payment = 5,
        [Display(Description="配送确认")]
        Confirming = 0,
        [Display(Description="配送准备中")]
        Ready =1,
        [Display(Description="配送中")]
        Delivering =2,
        [Display(Description="拒签")]
        Rejected =3,
        [Display(Description="签收")]
        Accepted =4,
        [Display(Description = "确认收货")]
        ConfirmReceipt = 6,
        [Display(Description="已完成")]
        Closed =9,
        [Display(Description="已退款")]
        Refund =40
         
    }
    
}
