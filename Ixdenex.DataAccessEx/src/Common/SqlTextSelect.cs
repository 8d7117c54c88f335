/*
 * Builds the text of a SQL select statement from a table name, a column list and condition and
 * order collections, or from raw where, group and order fragments, and gathers the DbParameters
 * that the condition collection yields. The constructors only store these inputs and pass the
 * database type to the condition collection. All text is produced on each call to ToString(out),
 * so properties changed between calls show up in the next result. For MSSQL and Agent, paging is
 * written as a TOP clause plus a NOT IN subquery over a unique key column, and an update lock hint
 * can be added; other database types get no paging text here.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;

namespace Ixdenex.DataAccessEx.Common
{
    /// <summary>
    /// select sql仿真查询
    /// 最新封装，将查询sql语句中的列转换为数组列依次添加  
    /// </summary>
    public class SqlTextSelect
    {
        #region 构造函数
        /// <summary>
        /// select sql仿真查询，最后生成:select 列1,...列n from 表名 where 条件
        /// 无分页
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="columns">要选择的列，生成带逗号的字符串时使用</param>
        /// <param name="sqlConds">条件</param>
        public SqlTextSelect(DatabaseType _dType, String tableName, String[] columns, CondCollection sqlConds, bool locked = false) : this(_dType, tableName, columns, sqlConds, null, locked) { }

        /// <summary>
        /// select sql仿真查询，最后生成:select 列1,...列n from 表名 where 条件 order by 列名 asc|desc
        /// 无分页
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="columns">要选择的列，生成带逗号的字符串时使用</param>
        /// <param name="sqlConds">条件</param>
        /// <param name="orderConds">排序条件</param>
        public SqlTextSelect(DatabaseType _dType, String tableName, String[] columns, CondCollection sqlConds, OrderCollection orderConds, bool locked = false) {
            m_TableName = tableName;
            m_Columns = columns;
            m_SqlConds = sqlConds;
            m_OrderConds = orderConds;
            // Page 1 with page size 0 means neither the TOP clause nor the NOT IN subquery is
            // written, since both need a page size above zero.
            m_Page = 1;
            m_PageSize = 0;
            m_UniKeyColumn = null;
            m_Locked = locked;
            this.DatabaseType = _dType;

            // The condition collection receives the database type so it renders for the same
            // dialect; a null collection is allowed and just yields no where clause from it.
            if (m_SqlConds != null)
            {
                this.m_SqlConds.DatabaseType = _dType;
            }
        }
        /// <summary>
        /// select sql仿真查询，最后生成:select 列1,...列n from 表名 where 条件 order by 列名 asc|desc
        /// 有分页
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="columns">要选择的列，生成带逗号的字符串时使用</param>
        /// <param name="sqlConds">条件</param>
        /// <param name="orderConds">排序条件</param>
        /// <param name="pageSize">分页时，单页大小，此值为-1时表示不分页</param>
        /// <param name="page">分页时，当前页，从1开始，最小值为1,最大值即为总页数</param>
        public SqlTextSelect(DatabaseType _dType, String tableName, String[] columns, CondCollection sqlConds, OrderCollection orderConds, int pageSize, int page, bool locked = false)
        {
            m_TableName = tableName;
            m_Columns = columns;
            m_SqlConds = sqlConds;
            m_OrderConds = orderConds;
            m_PageSize = pageSize;
            // Page is stored as given here, without the clamp to 1 done by the constructors that
            // take a unique key column.
            m_Page = page;
            m_UniKeyColumn = null;
            m_Locked = locked;
            this.DatabaseType = _dType;

            if (m_SqlConds != null)
            {
                this.m_SqlConds.DatabaseType = _dType;
            }
        }

        /// <summary>
        /// 分页查询时，本构造函数只适用于SqlServer和Agent数据
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="uniKeyColumn">分页查询且dType为SqlServer或Agent时，必须指定此值，否则无需指定此值</param>
        /// <param name="columns"></param>
        /// <param name="pageSize"></param>
        /// <param name="page"></param>
        /// <param name="sqlConds"></param>
        /// <param name="orderConds"></param>
        public SqlTextSelect(DatabaseType _dType, String tableName, String uniKeyColumn, String[] columns, int pageSize, int page, CondCollection sqlConds, OrderCollection orderConds, bool locked = false) {
            this.DatabaseType = _dType;
            // Only paging on MSSQL or Agent requires the key, because the NOT IN subquery selects
            // that column; a pageSize of 0 or less, or any other database type, passes without
            // one.
            if (pageSize > 0 && (_dType == DatabaseType.MSSQL || _dType == DatabaseType.Agent)
                && string.IsNullOrEmpty(uniKeyColumn))
            {
                throw new NullReferenceException("dType为Oracle及sqlserver时，LorrorenLogCommon的子类查询时，必须指定uniKeyColumn的值");
            }
            m_TableName = tableName;
            m_UniKeyColumn = uniKeyColumn;
            m_Columns = columns;
            m_SqlConds = sqlConds;
            m_OrderConds = orderConds;
            m_PageSize = pageSize;
            m_Page = page;
            // Page 0 or a negative page becomes 1, so no NOT IN subquery is written, since that
            // needs a page above 1.
            if (m_Page < 1)
            {
                m_Page = 1;
            }
            m_Locked = locked;
            if (m_SqlConds == null)
            {
                return;
            }
            this.m_SqlConds.DatabaseType = _dType;
        }

        /// <summary>
        /// 目前本构造函数只适用于sqlserver数据，group by返回sqlsever卡死问题
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="wheresql">组sql条件</param>
        /// <param name="groupSql">组数据</param>
        /// <param name="orderSql">组排序数据</param>
        /// <param name="columns"></param>
        /// <param name="pageSize"></param>
        /// <param name="page"></param>
        public SqlTextSelect(DatabaseType _dType, String tableName, String wheresql, String groupSql, String orderSql, String uniKeyColumn, String[] columns, int pageSize, int page)
        {
            this.DatabaseType = _dType;
            if (pageSize > 0 && (_dType == DatabaseType.MSSQL || _dType == DatabaseType.Agent)
                && string.IsNullOrEmpty(uniKeyColumn))
            {
                throw new NullReferenceException("dType为Oracle及sqlserver时，LorrorenLogCommon的子类查询时，必须指定uniKeyColumn的值");
            }
            m_TableName = tableName;
            m_UniKeyColumn = uniKeyColumn;
            // ToString appends these raw fragments unchanged: wheresql is wrapped in where ( ...
            // ), while groupSql and orderSql must carry their own group by and order by keywords,
            // because only a space is put before them.
            m_wheresql = wheresql;
            m_groupSql = groupSql;
            m_orderSql = orderSql;
            m_Columns = columns;
            m_PageSize = pageSize;
            m_Page = page;
            if (m_Page < 1)
            {
                m_Page = 1;
            }
            // This constructor never requests the update lock hint.
            m_Locked = false;
            if (m_SqlConds == null)
            {
                return;
            }
            this.m_SqlConds.DatabaseType = _dType;
        }
        #endregion

        #region 方法
        public override String ToString()
        {
            // The collected parameters are discarded; callers that must bind values should use the
            // overload with the out list.
            List<DbParameter> dbParams = null;

            return ToString(out dbParams);
        }
        public String ToString(out List<DbParameter> dbParams)
        {
            #region 初始化
            // Parameters are added in the order their conditions appear in the text: the outer
            // where first, then the paging subquery's.
            dbParams = new List<DbParameter>();
            StringBuilder sqlContainer = new StringBuilder("select ");
            Boolean hasWhere = false;
            // Only these two types get TOP paging; for any other type m_PageSize and m_Page are
            // never read below.
            Boolean isTopPaging = m_DatabaseType == DatabaseType.MSSQL || m_DatabaseType == DatabaseType.Agent;
            #endregion
            #region 拼写select 数据;from 表数据;where 数据 order by 数据
            #region 拼写select 数据;
            // Example: pageSize 10 on MSSQL starts the text as "select top 10", followed by the
            // column list.
            if (isTopPaging && m_PageSize > 0)
            {
                sqlContainer.Append("top ");
                sqlContainer.Append(m_PageSize);
            }
            // Columns are joined with commas and no spaces; a null or empty array selects every
            // column with *.
            if (m_Columns != null && m_Columns.Length > 0)
            {
                sqlContainer.Append(" ");
                for (int i = 0, j = m_Columns.Length; i < j; i++)
                {
                    if (i > 0)
                    {
                        sqlContainer.Append(",");
                    }
                    String column = m_Columns[i];
                    if (m_DatabaseType == DatabaseType.MSSQL)
                    {
                        // Only for SqlServer, and only for columns shorter than 20 characters
                        // without "*", a space goes in before the first standalone "as" keyword and
                        // another at the end. When " as " is absent, IndexOf returns -1 and the
                        // space lands at the start of the column.
                        if (!column.ToLower().Contains("*") && column.Length < 20)
                        {
                            int temp = column.ToLower().IndexOf(" as ");
                            column = column.Insert(temp + 1, " ");
                            column = column + " ";
                        }
                    }
                    sqlContainer.Append(column);
                }
            }
            else
            {
                sqlContainer.Append("*");
            }
            #endregion
            #region 拼写from 数据;
            sqlContainer.Append(" from ");
            sqlContainer.Append(m_TableName);
            // The updlock table hint is T-SQL syntax, so it is written only for MSSQL and Agent,
            // even when locked was requested.
            if (m_Locked && isTopPaging)
            {
                sqlContainer.Append(" with (updlock)");
            }
            #endregion
            #region 拼写whereSql
            // A where clause appears when the collection has its own items or a non-empty child
            // collection; ToString(null, ...) renders the conditions and returns their parameters,
            // which may be null.
            if (m_SqlConds != null
                && (m_SqlConds.Count > 0 || (m_SqlConds.ChildCondCollection != null && m_SqlConds.ChildCondCollection.Count > 0)))
            {
                List<DbParameter> condParams;
                sqlContainer.Append(" where (");
                sqlContainer.Append(m_SqlConds.ToString(null, out condParams));
                if (condParams != null)
                {
                    dbParams.AddRange(condParams);
                }
                hasWhere = true;
            }
            //增加独立存储与sql组合部分，解决聚合函数问题
            if (!string.IsNullOrEmpty(m_wheresql))
            {
                sqlContainer.Append(" where (");
                sqlContainer.Append(m_wheresql);
                hasWhere = true;
            }
            // The closing bracket is added once, after whichever where text was written.
            if (hasWhere)
            {
                sqlContainer.Append(")");
            }
            #endregion
            #region 分页，排除前面页中的唯一键
            // Pages after the first skip earlier keys: with pageSize 10 and page 3 the text
            // becomes "... where (...) and id not in (select top 20 id from table where ...)", so
            // the outer top 10 takes rows whose keys are not among the first 20 the subquery
            // picks.
            if (isTopPaging && m_PageSize > 0 && m_Page > 1)
            {
                // The choice between and and where depends on whether a where clause was already
                // written above.
                sqlContainer.Append(hasWhere ? " and " : " where ");
                sqlContainer.Append(m_UniKeyColumn);
                sqlContainer.Append(" not in (select top ");
                sqlContainer.Append(m_PageSize * (m_Page - 1));
                sqlContainer.Append(" ");
                sqlContainer.Append(m_UniKeyColumn);
                sqlContainer.Append(" from ");
                sqlContainer.Append(m_TableName);
                if (m_SqlConds != null
                    && (m_SqlConds.Count > 0 || (m_SqlConds.ChildCondCollection != null && m_SqlConds.ChildCondCollection.Count > 0)))
                {
                    List<DbParameter> subParams;
                    sqlContainer.Append(" where ");
                    // The subquery renders the same conditions again, passing "sub" instead of
                    // null, and its parameters are appended after the outer ones.
                    sqlContainer.Append(m_SqlConds.ToString("sub", out subParams));
                    if (subParams != null)
                    {
                        dbParams.AddRange(subParams);
                    }
                }
                if (!string.IsNullOrEmpty(m_wheresql))
                {
                    sqlContainer.Append(" where ");
                    sqlContainer.Append(m_wheresql);
                }
                // The subquery repeats the grouping and ordering so the keys it skips follow the
                // same grouping and order as the outer query.
                if (!string.IsNullOrEmpty(m_groupSql))
                {
                    sqlContainer.Append(" ");
                    sqlContainer.Append(m_groupSql);
                }
                if (!string.IsNullOrEmpty(m_orderSql))
                {
                    sqlContainer.Append(" ");
                    sqlContainer.Append(m_orderSql);
                }
                if (m_OrderConds != null && m_OrderConds.Count > 0)
                {
                    sqlContainer.Append(" ");
                    sqlContainer.Append(m_OrderConds.ToString());
                }
                sqlContainer.Append(")");
            }
            #endregion
            #region 拼写group by
            // Group by text goes after the where and paging parts and before ordering, as SQL
            // requires.
            if (!string.IsNullOrEmpty(m_groupSql))
            {
                sqlContainer.Append(" ");
                sqlContainer.Append(m_groupSql);
            }
            #endregion
            #region 拼写order by 数据;
            //增加独立存储与sql组合部分，解决聚合函数问题
            if (!string.IsNullOrEmpty(m_orderSql))
            {
                // When a raw order fragment exists, OrderConds is ignored here, although the
                // paging subquery above appends both.
                sqlContainer.Append(" ");
                sqlContainer.Append(m_orderSql);
            }
            else if (m_OrderConds != null && m_OrderConds.Count > 0)
            {
                sqlContainer.Append(" ");
                sqlContainer.Append(m_OrderConds.ToString());
            }
            #endregion
            #endregion
            // Nothing is cached; each call rebuilds the text and a fresh parameter list.
            return sqlContainer.ToString();
        }
        #endregion

        #region 属性
        /// <summary>
        /// 要选择的列
        /// </summary>
        public String[] Columns { get { return m_Columns; } set { m_Columns = value; } }
        /// <summary>
        /// 排序条件
        /// </summary>
        public OrderCollection OrderConds { get { return m_OrderConds; } set { m_OrderConds = value; } }
        /// <summary>
        /// 当前所在的页数
        /// </summary>
        public Int32 Page { get { return m_Page; } set { m_Page = value; } }
        /// <summary>
        /// 单个页容量
        /// </summary>
        public Int32 PageSize { get { return m_PageSize; } set { m_PageSize = value; } }
        /// <summary>
        /// 条件
        /// </summary>
        public CondCollection SqlConds { get { return m_SqlConds; } set { m_SqlConds = value; } }
        /// <summary>
        /// 表名
        /// </summary>
        public String TableName { get { return m_TableName; } set { m_TableName = value; } }
        /// <summary>
        /// 这个p_key.目前只针对sqlserver、Agent的分页
        /// </summary>
        public String UniKeyColumn { get { return m_UniKeyColumn; } set { m_UniKeyColumn = value; } }
        /// <summary>
        /// 数据数据类型
        /// </summary>
        public DatabaseType DatabaseType { get { return m_DatabaseType; } set { m_DatabaseType = value; } }
        #endregion

        #region 变量
        /// <summary>
        /// Null or empty means select *.
        /// </summary>
        private string[] m_Columns;
        /// <summary>
        /// Affects only MSSQL and Agent output.
        /// </summary>
        private bool m_Locked;
        private OrderCollection m_OrderConds;
        /// <summary>
        /// The paging subquery is written only when this is above 1; setting it through Page skips
        /// the constructors' clamp.
        /// </summary>
        private int m_Page;
        /// <summary>
        /// 0 or below turns off TOP and NOT IN paging.
        /// </summary>
        private int m_PageSize;
        private CondCollection m_SqlConds;
        private string m_TableName;
        /// <summary>
        /// Column selected by the NOT IN subquery; needed only for MSSQL or Agent paging past page
        /// 1, and the property setter does not repeat the constructors' check.
        /// </summary>
        private string m_UniKeyColumn;
        /// <summary>
        /// Decides TOP paging, the updlock hint and the MSSQL column spacing; changing it through
        /// the property does not update the type already given to SqlConds.
        /// </summary>
        private DatabaseType m_DatabaseType;
        /// <summary>
        /// Raw fragments set only by the constructor that takes them; no property exposes them.
        /// </summary>
        private string m_wheresql;
        private string m_groupSql;
        private string m_orderSql;
        #endregion
    }
}
