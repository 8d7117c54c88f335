namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 微訊线上接口-线下储值卡信息
    /// </summary>
    public class OfflineSavingCardInfo
    {
        /// <summary>
        /// 储值卡余额
        /// </summary>
        public decimal StoredAmt { get; set; }

        /// <summary>
        /// 储值卡号
        /// </summary>
        public string SavingCardId { get; set; } = string.Empty;
    }
}
