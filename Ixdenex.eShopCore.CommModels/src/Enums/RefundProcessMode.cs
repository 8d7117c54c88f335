using System.ComponentModel.DataAnnotations;

namespace Ixdenex.eShopCore.CommModels.Enums
{
    /// <summary>
    /// 退款处理方式
    /// </summary>
    public enum RefundProcessMode : byte
    {
        /// <summary>
        /// 系统
        /// </summary>
        [Display(Name = "系统")]
        System = 0,

        /// <summary>
        /// 人工
        /// </summary>
        [Display(Name = "人工")]
        Manually = 1,

        /// <summary>
        /// 混合
        /// </summary>
        [Display(Name = "混合")]
        Mixture = 2,
    }
}
