using System;

namespace TelroVo.Service.Models
{
    /// <summary>
    /// 机构
    /// </summary>
    public class OrganizeEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string F_Id { get; set; }
        /// <summary>
        /// 租户编码
        /// </summary>
        public string F_TenantId { get; set; }
        /// <summary>
        /// 父级 内码
        /// </summary>
        public string F_ParentId { get; set; }
        /// <summary>
        /// 父级名称
        /// </summary>
        public string ParentName { get; set; }

        /// <summary>
        /// 父级编码
        /// </summary>
        public string ParentCode { get; set; }

        /// <summary>
        /// PosId
        /// </summary>
        public string F_PoiId { get; set; }
        /// <summary>
        /// 层级
        /// </summary>
        public Nullable<int> F_Layers { get; set; }
        /// <summary>
        /// 门店代码
        /// </summary>
        public string F_EnCode { get; set; }
        /// <summary>
        /// 门店名称
        /// </summary>
        public string F_FullName { get; set; }
        /// <summary>
        /// 门店简称
        /// </summary>
        public string F_ShortName { get; set; }
        /// <summary>
        /// 门店类别  总店 分店
        /// </summary>
        public string F_CategoryId { get; set; }

        /// <summary>
        /// 店长
        /// </summary>
        public string F_ManagerId { get; set; }
        /// <summary>
        /// 电话
        /// </summary>
        public string F_TelePhone { get; set; }
        /// <summary>
        /// 手机 
        /// </summary>
        public string F_MobilePhone { get; set; }
        /// <summary>
        /// 微信号
        /// </summary>
        public string F_WeChat { get; set; }
        /// <summary>
        /// 传真
        /// </summary>
        public string F_Fax { get; set; }
        /// <summary>
        /// 电邮
        /// </summary>
        public string F_Email { get; set; }
        /// <summary>
        /// 行政区 省市县区街道
        /// </summary>
        public string F_AreaId { get; set; }
        /// <summary>
        /// 地址
        /// </summary>
        public string F_Address { get; set; }
        /// <summary>
        /// POS数
        /// </summary>
        public string F_OnlineCount { get; set; }
        /// <summary>
        /// POS点数
        /// </summary>
        public string F_PosPoint { get; set; }

        /// <summary>
        /// 门店业态
        /// </summary>
        public string F_OrganizeclassId { get; set; }

        /// <summary>
        /// 门店分组
        /// </summary>
        public string F_OrganizeGroupId { get; set; }
        /// <summary>
        /// 门店分组名称
        /// </summary>
        public string OrganizeGroupName { get; set; }
        /// <summary>
        /// 门店分组编码
        /// </summary>
        public string OrganizeGroupCode { get; set; }
        /// <summary>
        /// 门店业态名称
        /// </summary>
        public string OrganizeClassName { get; set; }
        /// <summary>
        /// 门店业态编码
        /// </summary>
        public string OrganizeClassCode { get; set; }
        /// <summary>
        /// 零售价
        /// </summary>
        public string F_RetailPrice { get; set; }
        /// <summary>
        /// 会员价
        /// </summary>
        public string F_MemberPrice { get; set; }

        /// <summary>
        /// 配送价
        /// </summary>
        public string F_DeliveryPrice { get; set; }

        /// <summary>
        /// 在线数量
        /// </summary>
        public int OnlineCount { get; set; }

        /// <summary>
        /// 是否总店
        /// </summary>
        public Nullable<bool> isMainOrganize { get; set; }
        /// <summary>
        /// Nullable, so null is a third state separate from false. Code reading this flag has to
        /// choose how to treat null rather than assume it means false.
        /// </summary>
        public Nullable<bool> F_AllowEdit { get; set; }
        /// <summary>
        /// Same three states as F_AllowEdit. Null is distinct from false, so checks such as "==
        /// false" and "!= true" give different results when nothing was set.
        /// </summary>
        public Nullable<bool> F_AllowDelete { get; set; }
        /// <summary>
        /// 单据排序
        /// </summary>
        public Nullable<int> F_SortCode { get; set; }
        /// <summary>
        /// 删除标记
        /// </summary>
        public Nullable<bool> F_DeleteMark { get; set; }
        /// <summary>
        /// 启用门店
        /// </summary>
        public Nullable<bool> F_EnabledMark { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string F_Description { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string F_Description1 { get; set; }
        /// <summary>
        /// 营业面积
        /// </summary>
        public decimal F_BusinessArea { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public Nullable<DateTime> F_CreatorTime { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public string F_CreatorUserId { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public Nullable<DateTime> F_LastModifyTime { get; set; }
        /// <summary>
        /// 修改人
        /// </summary>
        public string F_LastModifyUserId { get; set; }
        /// <summary>
        /// 删除时间
        /// </summary>
        public Nullable<DateTime> F_DeleteTime { get; set; }
        /// <summary>
        /// 删除人
        /// </summary>
        public string F_DeleteUserId { get; set; }
        /// <summary>
        /// 商圈类型
        /// </summary>
        public string F_BusinessAreaId { get; set; }
        /// <summary>
        /// 业态类型
        /// </summary>
        public string F_BusinessClassId { get; set; }
        /// <summary>
        /// 助记编码
        /// </summary>
        public string F_HelpCode { get; set; }
        /// <summary>
        /// 自动创建登录帐户
        /// </summary>
        public Nullable<bool> F_IsCreateAcount { get; set; }
        /// <summary>
        /// 付款条件（账期）
        /// </summary>
        public Nullable<int> F_PaymentPeriod { get; set; }
        /// <summary>
        /// 结款方式  Id
        /// </summary>
        public string F_PaymentTypeId { get; set; }
        /// <summary>
        /// 结款条件  Id
        /// </summary>
        public string F_PaymentConditionId { get; set; }
        /// <summary>
        /// 商圈类型
        /// </summary>
        public string BusinessAreaName { get; set; }
        /// <summary>
        /// 一月是否在拼
        /// </summary>
        public Nullable<bool> IsOneMonthIn { get; set; }
        /// <summary>
        /// 出货仓库Id
        /// </summary>
        public string F_DeliveryWarehouseId { get; set; }
        /// <summary>
        /// 出货仓库名称
        /// </summary>
        public string DeliveryOrganizeName { get; set; }

        /// <summary>
        /// POS机数量
        /// </summary>
        public int PosCount { get; set; }
        /// <summary>
        /// POS点数量
        /// </summary>
        public int PosPointCount { get; set; }
        /// <summary>
        /// HO账号数量
        /// </summary>
        public int BackEndCount { get; set; }
        /// <summary>
        /// 最后更新人姓名
        /// </summary>
        public string LastModifyUser { get; set; }
        /// <summary>
        /// 软件版本
        /// </summary>
        public string F_SoftwareVersion { get; set; }
    }
}
