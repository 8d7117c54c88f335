using System;
using System.Collections.Generic;
using Ixdenex.eShopCore.CommModels.Domain.Conditions;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 分享赠送记录检索请求
    /// </summary>
    public class ShareRewardRelevanceRecordRequest : ConditionParameterBase
    {

        /// <summary>
        /// 关键字
        /// </summary>   
        public string Keyword { get; set; }
        /// <summary>
        /// 场景类型
        /// </summary>   
        public ScenesType? ScenesType { get; set; }
    }
    /// <summary>
    /// 分享赠送记录响应实体
    /// </summary>
    public class ShareRewardRelevanceRecordRespones
    {
        /// <summary>
        /// 获取赠送人id
        /// </summary>
        public string UserIdB { get; set; } = string.Empty;
        
        /// <summary>
        /// 场景类型
        /// </summary>       
        public ScenesType ScenesType { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 关联零售单号或者提现号
        /// </summary>
        public string OrderNo { get; set; }

        /// <summary>
        /// 转赠金额
        /// </summary>
        public decimal? Amount { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }

    }

    /// <summary>
    /// 添加分享赠送关联记录请求实体
    /// </summary>
    public class ShareRewardRelevanceRecordCreateRequest
    {
        /// <summary>
        /// 验证的遮盖
        /// </summary>
        public string ValidTenantKey { get; set; } = string.Empty;
        /// <summary>
        /// 创建记录的门店
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;
        /// <summary>
        /// 卡类型
        /// </summary>   
        public string CardType { get; set; } = string.Empty;
        /// <summary>
        /// 会员A 赠送人 
        /// </summary>      
        public string UserIdA { get; set; } = string.Empty;
        /// <summary>
        /// 会员B 获取赠送人 
        /// </summary>      
        public string UserIdB { get; set; } = string.Empty;
        /// <summary>
        /// 会员A卡号
        /// </summary>      
        public string CardIdA { get; set; } = string.Empty;
        /// <summary>
        /// 会员B卡号
        /// </summary>      
        public string CardIdB { get; set; } = string.Empty;
        /// <summary>
        /// 场景类型
        /// </summary>       
        public ScenesType ScenesType { get; set; }
        /// <summary>
        /// 关联零售单号或者提现号
        /// </summary>
        public string OrderNo { get; set; }
        /// <summary>
        /// 转赠金额
        /// </summary>
        public decimal Amount { get; set; }
    }


    /// <summary>
    /// 分享赠送的请求实体
    /// </summary>
    public class ShareRewardRelevanceGiveRequest
    {
        /// <summary>
        /// 验证的遮盖
        /// </summary>
        public string ValidTenantKey { get; set; } = string.Empty;
        /// <summary>
        /// 支付门店
        /// </summary>
        public string ShopNo { get; set; }
        /// <summary>
        /// 零售单号
        /// </summary>
        public string OrderNo { get; set; }
        /// <summary>
        /// 实付金额
        /// </summary>
        public decimal OrderPaidAmount { get; set; }
        /// <summary>
        /// 线下零售单
        /// </summary>
        public List<ShareRewardOrderDetail> ShareRewardOrderDetail { get; set; }

    }

    /// <summary>
    /// One retail line used to work out a share reward. Qty is the quantity sold of SubItemNo.
    /// </summary>
    public class ShareRewardOrderDetail
    {
        /// <summary>
        /// 单品编码
        /// </summary>
        public string SubItemNo { get; set; }
        /// <summary>
        /// 零售单号
        /// </summary>
        public string OrderNo { get; set; }
        /// <summary>
        /// 零售数量
        /// </summary>
        public decimal Qty { get; set; }

    }
}
