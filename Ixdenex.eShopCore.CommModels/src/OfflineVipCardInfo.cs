using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 微訊线上接口-线下会员返回信息
    /// </summary>
    public class OfflineVipCardInfo
    {
        /// <summary>
        /// 会员ID
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 是否已成為會員
        /// </summary>
        public bool VipFlag { get; set; }

        /// <summary>
        /// 微訊会员卡號碼
        /// </summary>
        public string VipCardId { get; set; }

        /// <summary>
        /// 会员级别编码
        /// </summary>
        public string CardType { get; set; }

        /// <summary>
        /// 微訊会员级别名称
        /// </summary>
        public string CardTypeName { get; set; }

        /// <summary>
        /// 微讯会员名称
        /// </summary>
        public string VipName { get; set; } = string.Empty;

        /// <summary>
        /// 性別
        /// </summary>
        public string Sex { get; set; }

        /// <summary>
        /// 生日
        /// </summary>
        public DateTime? Birthday { get; set; }

        /// <summary>
        /// 微訊总积分
        /// </summary>
        public decimal TotalIntegral { get; set; }

        /// <summary>
        /// 储值卡余额
        /// </summary>
        public decimal ResidualAmt
        {
            // Derived on every read and never stored; setting SavingCardFlag or SavingCardInfo
            // changes the result at once.
            get
            {
                // Both checks are needed: the flag alone can be true while the list is null, and a
                // populated list is ignored when the flag is false.
                if (SavingCardFlag && SavingCardInfo != null)
                {
                    // An empty list sums to 0. Example: cards holding 30.00 and 12.50 give 42.50.
                    return SavingCardInfo.Sum(t => t.StoredAmt);
                }
                // With no card flag or no card list the balance reads 0, not null.
                return 0;
            }
        }

        /// <summary>
        /// 会员到期日
        /// </summary>
        public DateTime VipEndDate { get; set; }

        /// <summary>
        /// 是否有储值卡
        /// </summary>
        public bool SavingCardFlag { get; set; }

        /// <summary>
        /// 储值卡信息
        /// </summary>
        public List<OfflineSavingCardInfo> SavingCardInfo { get; set; }

        /// <summary>
        /// 所属店铺
        /// </summary>
        public string ShopNo { get; set; }

        /// <summary>
        /// 优惠券数量
        /// </summary>
        public int CouponNum { get; set; }

        /// <summary>
        /// 线下客户编号
        /// </summary>
        public string CustomerCode { get; set; }

        /// <summary>
        /// 线下客户名称
        /// </summary>
        public string CustomerName { get; set; }

        /// <summary>
        /// 钱包余额
        /// </summary>
        public decimal? CoinPurseBalance { get; set; }

        /// <summary>
        /// 会员方案编码
        /// </summary>
        public string SchemeNo { get; set; } = string.Empty;

        /// <summary>
        /// 微信公众号openId
        /// </summary>
        public string GzhOpenId { get; set; }


        /// <summary>
        /// 微信公众号关注状态
        /// </summary>
        public bool? OffiaccountAuthFlag { get; set; }
    }
}
