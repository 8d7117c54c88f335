using System;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 营销管理-营销方案-储值方案
    /// </summary>
    public class StoredRechargeScheme
    {
        /// <summary>
        /// 方案编号
        /// </summary>
        public string SchemeNo { get; set; } = string.Empty;

        /// <summary>
        /// 租户Id
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        /// <summary>
        /// 方案名称
        /// </summary>
        public string SchemeName { get; set; } = string.Empty;

        /// <summary>
        /// 方案类型
        /// </summary>
        public SchemeType SchemeType { get; set; }

        /// <summary>
        /// 贵宾类型限制
        /// </summary>
        public string VipTypeLimit { get; set; }

        /// <summary>
        /// 贵宾类型不限制
        /// </summary>
        public string VipTypeNotLimit { get; set; }

        /// <summary>
        /// 门店限制
        /// </summary>
        public string ShopLimit { get; set; }

        /// <summary>
        /// 门店不限制
        ///  </summary>
        public string ShopNotLimit { get; set; }

        /// <summary>
        /// 期间标志
        /// </summary>
        [Obsolete("不在维护，请使用PeriodType")]
        public bool PeriodFlag { get; set; }

        /// <summary>
        /// 期间类型
        /// </summary>
        public PeriodType PeriodType { get; set; }

        /// <summary>
        /// 期间内(每周)时间范围
        /// </summary>
        public string PeriodWeek { get; set; }

        /// <summary>
        /// 期间内(每月)时间范围
        /// </summary>
        public string PeriodMonth { get; set; }

        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// 赠送储值标志
        /// </summary>
        public bool GiveStoredFlag { get; set; }

        /// <summary>
        /// 赠送储值再赠送标志
        /// </summary>
        public bool GiveStoredAgainFlag { get; set; }

        /// <summary>
        /// 赠送储值倍数(每储值XXX元赠送xxx元储值)
        /// </summary>
        public int GiveStoredTimes { get; set; }

        /// <summary>
        /// 赠送积分标志
        /// </summary>
        public bool GiveIntegralFlag { get; set; }

        /// <summary>
        /// 赠送积分时间段的时间范围(每周的哪几天)
        /// </summary>
        public string GiveIntegralWeek { get; set; }

        /// <summary>
        /// 赠送积分倍数标志
        /// </summary>
        public bool GiveIntegralManyFlag { get; set; }

        /// <summary>
        /// 赠送积分倍数
        /// </summary>
        public int GiveIntegralManyfactor { get; set; }

        /// <summary>
        /// 赠送积分倍数时间段的时间范围(每周的哪几天)
        /// </summary>
        public string GiveIntegralManyWeek { get; set; }

        /// <summary>
        /// 赠送优惠券标志
        /// </summary>
        public bool GiveCouponFlag { get; set; }

        /// <summary>
        /// 每储值XXX元 赠送优惠券标志
        /// </summary>
        public bool GiveCouponAgainFlag { get; set; }

        /// <summary>
        /// 赠送优惠券倍数(每储值XXX元赠送XXX张优惠券)
        /// </summary>
        public int GiveCouponTimes { get; set; }

        /// <summary>
        /// 启用标志
        /// </summary>
        public bool StateFlag { get; set; }

        /// <summary>
        /// 审批标志，true：审批方式，false：不审批
        /// </summary>
        public bool ApprovalFlag { get; set; }

        /// <summary>
        /// 审批人Id
        /// </summary>
        public string ApprovalId { get; set; }

        /// <summary>
        /// 审批时间
        /// </summary>
        public DateTime? ApprovalTime { get; set; }

        /// <summary>
        /// 创建人ID
        /// </summary>
        public string CreatorId { get; set; } = string.Empty;

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// 修改人Id
        /// </summary>
        public string ModifierId { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? ModifyTime { get; set; }
    }
}
