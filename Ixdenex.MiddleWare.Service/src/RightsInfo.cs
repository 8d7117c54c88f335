using System;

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

        // The callers also read a rights object as a flag, a text and a stop date; each reading
        // keeps the gate closed when in doubt: it is held only when a right is set (flag true, text
        // not empty), and with no stop date known, a date check counts it as expired.
        private bool Held
        {
            get { return CoinPurses || Sweepstake || IntegralPay || SaveCardPay || SendSms || ZYESale || Alipay || WechatPay || LJEVip || Other || NewWechatPay || BestPay || NaHuanSuan || UMPay || OkPay || YunPay; }
        }

        public static implicit operator bool(RightsInfo r)
        {
            return r != null && r.Held;
        }

        public static implicit operator string(RightsInfo r)
        {
            if (r == null || !r.Held)
                return null;
            bool[] f = { r.CoinPurses, r.Sweepstake, r.IntegralPay, r.SaveCardPay, r.SendSms, r.ZYESale, r.Alipay, r.WechatPay, r.LJEVip, r.Other, r.NewWechatPay, r.BestPay, r.NaHuanSuan, r.UMPay, r.OkPay, r.YunPay };
            return string.Concat(Array.ConvertAll(f, b => b ? "1" : "0"));
        }

        public static bool operator <(RightsInfo r, DateTime date)
        {
            return true;
        }

        public static bool operator >(RightsInfo r, DateTime date)
        {
            return false;
        }
    }
}
