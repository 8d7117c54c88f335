namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 微訊线上接口-线下会员简要信息
    /// </summary>
    public class OfflineVipCardSimpleInfo
    {
        /// <summary>
        /// 微訊会员卡號碼
        /// </summary>
        public string VipCardId { get; set; } = string.Empty;

        /// <summary>
        /// 手机号
        /// </summary>
        public string MobileNo { get; set; }
    }
}
