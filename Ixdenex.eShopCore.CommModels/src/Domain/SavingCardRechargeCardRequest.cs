using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 储值卡充值请求
    /// </summary>
    public class SavingCardRechargeCardRequest 
    {
        /// <summary>
        /// 租户编码
        /// </summary>
        public string TenantId { get; set; } = string.Empty;
        /// <summary>
        /// 线上零售订单号
        /// </summary>
        public string OrderNo { get; set; } = string.Empty;
        /// <summary>
        /// 储值卡的卡号
        /// </summary>
        public string SavingCardNo { get; set; } = string.Empty;
        /// <summary>
        /// 门店编号
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;
        /// <summary>
        /// 可充值卡
        /// </summary>
        public string RechargeableCardId { get; set; } = string.Empty;
        /// <summary>
        /// 可充值卡密码
        /// </summary>
        public string RechargeableCardPassword { get; set; } = string.Empty;
    }
    /// <summary>
    /// Front-end form of the card recharge request. The tenant, order and saving card are filled in
    /// elsewhere.
    /// </summary>
    public class FrontEndSavingCardRechargeCardRequest
    {
        /// <summary>
        /// 门店编号
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;
        /// <summary>
        /// 可充值卡
        /// </summary>
        public string RechargeableCardId { get; set; } = string.Empty;
        /// <summary>
        /// 可充值卡密码
        /// </summary>
        public string RechargeableCardPassword { get; set; } = string.Empty;
    }
}
