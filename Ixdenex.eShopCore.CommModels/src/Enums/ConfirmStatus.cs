using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Ixdenex.eShopCore.CommModels.Enums
{
    /// <summary>
    /// 验价状态
    /// </summary>
    public enum ConfirmStatus : byte
    {
        /// <summary>
        /// 未知
        /// </summary>
        [Display(Name = "Unknown", Description = "未知")]
        Unknown = 0,

        /// <summary>
        /// 成功
        /// </summary>
        [Display(Name = "SUCCESS", Description = "成功")]
        SUCCESS = 1,

        /// <summary>
        /// 失败
        /// </summary>
        [Display(Name = "FAIL", Description = "失败")]
        FAIL = 2,

        /// <summary>
        /// 处理中
        /// </summary>
        [Display(Name = "PROCESSING", Description = "处理中")]
        PROCESSING = 3,

        /// <summary>
        /// 未确定，需要商户原退款单号重新发起
        /// </summary>
        [Display(Name = "NOTSURE", Description = "未确定，需要商户原退款单号重新发起")]
        NOTSURE = 4,

        /// <summary>
        /// 转入代发，银行发现用户的卡作废或者冻结了，导致原路退款银行卡失败，资金回流到商户的现金帐号，需要商户人工干预，通过线下或者财付通转账的方式进行退款。
        /// </summary>
        [Display(Name = "CHANGE", Description = "转入代发，银行发现用户的卡作废或者冻结了，导致原路退款银行卡失败，资金回流到商户的现金帐号，需要商户人工干预，通过线下或者财付通转账的方式进行退款。")]
        CHANGE = 5,

        /// <summary>
        /// 未支付
        /// </summary>
        [Description("未支付")]
        NOTPAY = 6
    }
}
