using System;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 线上会员
    /// </summary>
    public class OnlineUser
    {
        /// <summary>
        /// 用户标识
        /// </summary>
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// 商户号
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets a value indicating whether the user is enabled.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; } = string.Empty;

        /// <summary>
        /// 头像URL地址
        /// </summary>
        public string AvatarUrl { get; set; } = string.Empty;

        /// <summary>
        /// 手机号码
        /// </summary>
        public string PhoneNo { get; set; } = string.Empty;

        /// <summary>
        /// 邮箱地址
        /// </summary>
        public string MailAddr { get; set; }

        /// <summary>
        /// 是否已成為會員
        /// </summary>
        public bool VipFlag { get; set; }

        /// <summary>
        /// 会员卡号
        /// </summary>
        public string VipCardId { get; set; }

        /// <summary>
        /// 入会時間
        /// </summary>
        public DateTime? VipJoinDate { get; set; }

        /// <summary>
        /// 会员绑定日期
        /// </summary>
        public DateTime? VipBindDate { get; set; }

        /// <summary>
        /// 性別
        /// </summary>
        public string Sex { get; set; }

        /// <summary>
        /// 生日
        /// </summary>
        public DateTime? Birthday { get; set; }

        /// <summary>
        /// 註冊店铺
        /// </summary>
        public string BranchNo { get; set; }

        /// <summary>
        /// 收件地址
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// 身份证号码
        /// </summary>
        public string IdNo { get; set; }

        /// <summary>
        /// 邀请码
        /// </summary>
        public string InvitateCode { get; set; } = string.Empty;

        /// <summary>
        /// 密碼
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 建立時間
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 创建人标识
        /// </summary>
        public string CreatorId { get; set; } = string.Empty;

        /// <summary>
        /// 修改人标识
        /// </summary>
        public string ModifierId { get; set; }

        /// <summary>
        /// 修改時間
        /// </summary>
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// 客户编码
        /// </summary>
        public string CustomerCode { get; set; }

        /// <summary>
        /// 客户绑定时间
        /// </summary>
        public DateTime? CustomerBindDate { get; set; }

        /// <summary>
        /// 会员客户资料商品类别编码
        /// </summary>
        public string LimitItemClassNo { get; set; }
    }

    /// <summary>
    /// 线上会员客户
    /// </summary>
    public class OnlineUserCust
    {
        /// <summary>
        /// id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 客户编码
        /// </summary>
        public string CustomerCode { get; set; }
    }

    /// <summary>
    /// Partner绑定线下客户
    /// </summary>
    public class OnlineUserBindCust
    {
        /// <summary>
        /// 会员编号
        /// </summary>
        public string CustNo { get; set; }

        /// <summary>
        /// 会员名称
        /// </summary>
        public string CustName { get; set; }
    }

    /// <summary>
    /// 查询会员客户资料商品类别编码返回对象
    /// </summary>
    public class LimitClassNoResponse
    {
        /// <summary>
        /// 客户资料商品类别编码
        /// </summary>
        public string ClassNo { get; set; } = string.Empty;

        /// <summary>
        /// 客户资料商品类别名称
        /// </summary>
        public string ClassName { get; set; } = string.Empty;
    }
}
