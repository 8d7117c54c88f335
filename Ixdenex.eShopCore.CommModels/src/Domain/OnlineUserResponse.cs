using System;
using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 在线会员用户信息响应类
    /// </summary>
    public class OnlineUserResponse : OnlineUser
    {
        /// <summary>
        /// 积分余额
        /// </summary>
        public decimal TotalIntegral { get; set; }

        /// <summary>
        /// 储值余额
        /// </summary>
        public decimal ResidualAmt { get; set; }

        /// <summary>
        /// 钱包余额
        /// </summary>
        public decimal CoinPurseBalance { get; set; }

        /// <summary>
        /// 卡有效期
        /// </summary>
        public DateTime VipEndDate { get; set; }

        /// <summary>
        /// 会员等级
        /// </summary>
        public string CardType { get; set; } = string.Empty;

        /// <summary>
        /// 会员等级名称
        /// </summary>
        public string CardTypeName { get; set; } = string.Empty;

        /// <summary>
        /// 会员姓名
        /// </summary>
        public string VipName { get; set; } = string.Empty;

        /// <summary>
        /// 积分方案编码
        /// </summary>
        public string SchemeNo { get; set; } = string.Empty;

        /// <summary>
        /// 客户名称
        /// </summary>
        public string CustomerName { get; set; } = string.Empty;

        /// <summary>
        /// 客户类型:0=Tradercustomer（交易客户） 1=Chainusr（连锁用户） 等
        /// </summary>
        public string CustomerType { get; set; } = string.Empty;

        /// <summary>
        /// 是否是储值会员
        /// </summary>
        public bool SavingCardFlag { get; set; }

        /// <summary>
        /// 储值卡信息
        /// </summary>
        public List<OfflineSavingCardInfo>? SavingCardInfo { get; set; }

        /// <summary>
        /// 优惠券数量
        /// </summary>
        public int CouponNum { get; set; }

        /// <summary>
        /// 会员openId
        /// </summary>
        public string? OpenId { get; set; }

        /// <summary>
        /// 客户片区
        /// </summary>
        public string? CustomerRegionNo { get; set; }
        /// <summary>
        /// 客户绑定门店
        /// </summary>
        public string? CustomerBindShopNo { get; set; }

        /// <summary>
        /// 公众号openId
        /// </summary>
        public string? GzhOpenId { get; set; }

        /// <summary>
        /// 是否公众号授权过
        /// </summary>
        public bool? OffiaccountAuthFlag { get; set; }
    }
}
