using System;

namespace TelroVo.Service.Models
{
    /// <summary>
    /// 商品分类
    /// </summary>
    public class Ba_ItemClassEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string F_Id { get; set; }
        /// <summary>
        /// 父级分类
        /// </summary>
        public string F_ParentId { get; set; }
        /// <summary>
        /// 小类分类
        /// </summary>
        public string F_SubClassId { get; set; }
        /// <summary>
        /// 部类Code
        /// </summary>
        public string F_DepartCode { get; set; }
        /// <summary>
        /// 部类名称
        /// </summary>
        public string F_DepartName { get; set; }
        /// <summary>
        /// 分类编码
        /// </summary>
        public string F_ClassCode { get; set; }
        /// <summary>
        /// 分类名称
        /// </summary>
        public string F_ClassName { get; set; }
        /// <summary>
        /// 租户Id
        /// </summary>
        public string F_TenantId { get; set; }
        /// <summary>
        /// 层级码
        /// </summary>
        public string F_HierarchyCode { get; set; }
        /// <summary>
        /// 层级吗
        /// </summary>
        public Nullable<int> F_HierarchyNumber { get; set; }
        /// <summary>
        /// 业态Id
        /// </summary>
        public string F_ItemTradeID { get; set; }
        /// <summary>
        /// 部门Id
        /// </summary>
        public string F_DepartmentId { get; set; }
        /// <summary>
        /// 助记编码
        /// </summary>
        public string F_HelpCode { get; set; }
        /// <summary>
        /// 排序码
        /// </summary>
        public Nullable<int> F_SortCode { get; set; }
        /// <summary>
        /// 删除标志
        /// </summary>
        public Nullable<bool> F_DeleteMark { get; set; }
        /// <summary>
        /// 是否启用
        /// </summary>
        public Nullable<bool> F_EnabledMark { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string F_Description { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public Nullable<DateTime> F_CreatorTime { get; set; }
        /// <summary>
        /// 创建人Id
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
        /// 业态Name
        /// </summary>
        public string F_TradeName { get; set; }

        /// <summary>
        /// 分类属性
        /// </summary>
        public string ClassPropertyIds { get; set; }
        /// <summary>
        /// 父级名称
        /// </summary>
        public string F_ParentName { get; set; }

        /// <summary>
        /// 商品导入更新
        /// </summary>
        public bool F_ImportUpdate { get; set; }

        
    }
}
