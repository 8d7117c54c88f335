namespace Ixdenex.DataAccessEx.Common
{
    using System;

    /// <summary>
    /// 和下一子句的关系
    /// </summary>
    [Serializable]
    public enum CondRel
    {
        /// <summary>
        /// Members carry no explicit values, so AND is 0 and OR is 1; reordering or inserting
        /// members changes the numbers stored by serialized data.
        /// </summary>
        AND,
        OR
    }

    /// <summary>
    /// 数据库类型
    /// </summary>
    [Serializable]
    public enum DatabaseType
    {
        /// <summary>
        /// Order fixes the underlying values MSSQL 0, SQLITE 1, Agent 2; append new kinds at the
        /// end.
        /// </summary>
        MSSQL,
        SQLITE,
        Agent,
        /// <summary>
        /// SQL Server through OLE DB; DbTools makes no parameters for it.
        /// </summary>
        SQLSERVER_OLEDB
    }

    /// <summary>
    /// 排序方式
    /// </summary>
    [Serializable]
    public enum OrderBy
    {
        /// <summary>
        /// 升序
        /// </summary>
        ASC,
        /// <summary>
        /// 降序
        /// </summary>
        DESC
    }

    /// <summary>
    /// 连接方式
    /// </summary>
    [Serializable]
    public enum TableRel
    {
        Left,
        Right,
        Inner
    }

}
