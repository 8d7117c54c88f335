using Ixdenex.eShopCore.CommModels;
using System;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 客户注册申请表视图实体类(Ent_CustomerApply)
    /// </summary>
    public class CustomerApplyInfo
    {
        /// <summary>
        /// Id
        /// </summary>
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// 租户Id
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        /// <summary>
        /// 客户姓名
        /// </summary>
        public string CustName { get; set; } = string.Empty;

        /// <summary>
        /// 客户地址
        /// </summary>
        public string CustAddress { get; set; } = string.Empty;

        /// <summary>
        /// 手机号
        /// </summary>
        public string MobileNo { get; set; } = string.Empty;

        /// <summary>
        /// 客户联系人
        /// </summary>
        public string CustLinkman { get; set; }

        /// <summary>
        /// 客户联系电话
        /// </summary>
        public string CustTel { get; set; }

        /// <summary>
        /// 客户邮箱
        /// </summary>
        public string CustEmail { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark1 { get; set; }

        /// <summary>
        /// 审核人Id
        /// </summary>
        public string ApprovalId { get; set; }

        /// <summary>
        /// 审核时间
        /// </summary>
        public DateTime? ApprovalTime { get; set; }

        /// <summary>
        /// 审核状态
        /// </summary>
        public ApprovalStatus? ApprovalStatus { get; set; }

        /// <summary>
        /// 审核人姓名
        /// </summary>
        public string ApprovalUserName { get; set; }

        /// <summary>
        /// 申请提交时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 分享门店
        /// </summary>
        public string ShareCustNo { get; set; }

        /// <summary>
        /// 分享门店名称
        /// </summary>
        public string ShareCustName { get; set; }
    }
}
