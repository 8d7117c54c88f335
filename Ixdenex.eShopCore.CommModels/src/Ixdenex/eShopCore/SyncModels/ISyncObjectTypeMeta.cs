using System;
using System.Collections.Generic;

namespace Ixdenex.eShopCore.SyncModels
{
    /// <summary>
    /// 对象类型元数据，用于描述一个对象类型的相关数据。
    /// </summary>
    public interface ISyncObjectTypeMeta
    {
        /// <summary>
        /// 同步方向
        /// </summary>
        SyncDirection Direction { get; }
        /// <summary>
        /// 对象类型
        /// </summary>
        SyncObjectType ObjectType { get; }
        /// <summary>
        /// 表名
        /// </summary>
        string TableName { get; }
        /// <summary>
        /// 实体类型
        /// </summary>
        Type EntityType { get; }
        /// <summary>
        /// 实体列表类型
        /// </summary>
        Type EntityListType { get; }

        /// <summary>
        /// 主键类型
        /// </summary>
        Type KeyType { get; }

        #region 列映射

        /// <summary>
        /// 获取 数据表的 TenantId 列的名称。
        /// </summary>
        string TenantIdColumnName { get; }
        /// <summary>
        /// 获取 数据表的主键列的名称。
        /// </summary>
        string KeyColumnName { get; }
        /// <summary>
        /// 获取 数据表的 UpdateTime 列的名称。
        /// </summary>
        string UpdateTimeColumnName { get; }
        #endregion

        /// <summary>
        /// 是否双键
        /// </summary>
        bool IsDoubleKey { get; }
        /// <summary>
        /// Text for this object type, separate from the XML doc comment on the enum member.
        /// </summary>
        string Description { get; }
    }

    /// <summary>
    /// Internal so only this assembly can assign the object type, keeping ObjectType read-only to
    /// outside callers.
    /// </summary>
    internal interface ISyncObjectTypeMetaChanger
    {
        void SetObjectType(SyncObjectType type);
    }

    /// <summary>
    /// 操作表数据变化。
    /// </summary>
    public interface ITableChangedData
    {
        /// <summary>
        /// 更新的数据
        /// </summary>
        System.Collections.IList Updated { get; }
        /// <summary>
        /// 删除的数据
        /// </summary>
        System.Collections.IList Deleted { get; }
    }

    /// <summary>
    /// A deleted row is identified by tenant plus key, matching the TenantId column that every
    /// SyncObjectType entry declares.
    /// </summary>
    public interface IDeleteKeyWithTenantId
    {
        string TenantId { get; }

        /// <summary>
        /// Typed as object because KeyType varies per table; callers must cast to the declared
        /// KeyType.
        /// </summary>
        object Key { get; }
    }
}
