/*
 * Delivery outcome states with the implicit values Delivering 0, Accepted 1 and Rejected 2.
 * OrderProcessState gives the same states the numbers 2, 4 and 3, so converting between the two
 * enums needs a mapping, not a cast.
 */
using System.ComponentModel.DataAnnotations;

namespace Ixdenex.eShopCore.CommModels.Enums
{
    public enum OrderDeliveryState
    {
        /// <summary>
        /// 配送中
        /// </summary>
        [Display(Description="配送中")]
        Delivering,

        /// <summary>
        /// 已签收
        /// </summary>
        [Display(Description = "已签收")]
        Accepted,
        
        /// <summary>
        /// 拒绝签收
        /// </summary>
        [Display(Description = "拒绝签收")]
        Rejected
    }
}
