namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// Which paid functions the registration opens (CheckRegister fills one flag a position of the
    /// registered rights text; the middleware checks them before each function). Missing from the
    /// first commit, written from those callers.
    /// </summary>
    public class RightsInfo
    {
        public bool CoinPurses { get; set; }
        public bool Sweepstake { get; set; }
        public bool IntegralPay { get; set; }
        public bool SaveCardPay { get; set; }
        public bool SendSms { get; set; }
        public bool ZYESale { get; set; }
        public bool Alipay { get; set; }
        public bool WechatPay { get; set; }
        public bool LJEVip { get; set; }
        public bool Other { get; set; }
        public bool NewWechatPay { get; set; }
        public bool BestPay { get; set; }
        public bool NaHuanSuan { get; set; }
        public bool UMPay { get; set; }
        public bool OkPay { get; set; }
        public bool YunPay { get; set; }
    }
}
