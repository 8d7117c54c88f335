using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Common;

namespace Ixdenex.DataAccessEx.Common
{

    /// <summary>
    /// 查询条件集合
    /// </summary>
    [Serializable]
    public class CondCollection : List<Cond>
    {
        #region 成员

        /// <summary>
        /// 子条件
        /// </summary>
        CondCollection m_ChildCondCollection;

        /// <summary>
        /// 子条件关联符
        /// </summary>
        CondRel m_ChildCondRel;

        /// <summary>
        /// 数据库类型
        /// </summary>
        DatabaseType m_DatabaseType;
        #endregion

        #region 属性

        /// <summary>
        /// 子条件集合
        /// </summary>
        public CondCollection ChildCondCollection
        {
            get { return m_ChildCondCollection; }
        }

        /// <summary>
        /// 子条件关联符
        /// </summary>
        public CondRel ChildCondRel
        {
            get { return m_ChildCondRel; }
        }

        /// <summary>
        /// 数据库类型
        /// </summary>
        public DatabaseType DatabaseType
        {
            get { return m_DatabaseType; }
            set { m_DatabaseType = value; }
        }

        #endregion


        #region 方法
        /// <summary>
        /// 添加条件
        /// </summary>
        /// <param name="sqlCondition">SQL条件</param>
        /// <param name="sqlCondRel">SQL条件关联符</param>
        public void AddCond(string sqlCondition, CondRel sqlCondRel)
        {
            Cond cond = new Cond(sqlCondition, sqlCondRel);

            // The database type is copied when the condition is added, so changing DatabaseType
            // afterwards does not update conditions already in the list.
            cond.DatabaseType = m_DatabaseType;

            this.Add(cond);

            return;
        }



        /// <summary>
        /// 添加条件
        /// </summary>
        /// <param name="colName">列名</param>
        /// <param name="sqlCondOpr">SQL条件运算符</param>
        /// <param name="queryValue">查询值</param>
        /// <param name="sqlCondRel">SQL条件关联符</param>
        public void AddCond(string colName, CondOpr sqlCondOpr, object queryValue, CondRel sqlCondRel)
        {
            Cond cond = new Cond(colName, sqlCondOpr, queryValue, sqlCondRel);

            cond.DatabaseType = m_DatabaseType;

            this.Add(cond);

            return;
        }

        /// <summary>
        /// 添加条件
        /// </summary>
        /// <param name="colName">列名</param>
        /// <param name="sqlCondOpr">SQL条件运算符</param>
        /// <param name="queryValue">查询值</param>
        /// <param name="sqlCondRel">SQL条件关联符</param>
        /// <param name="dbParamName">数据库参数名</param>
        public void AddCond(string colName, CondOpr sqlCondOpr, object queryValue, CondRel sqlCondRel, string dbParamName)
        {
            Cond cond = new Cond(colName, sqlCondOpr, queryValue, sqlCondRel, dbParamName);

            cond.DatabaseType = m_DatabaseType;

            this.Add(cond);

        }

        /// <summary>
        /// 移除指定列的条件
        /// </summary>
        /// <param name="colName">列名</param>
        public void RemoveCond(string colName)
        {
            // Removes every condition on this column, not just the first; an unknown column leaves
            // the list unchanged.
            int i = 0;

            while (i < this.Count)
            {
                if (this[i].ColName == colName)
                {
                    // RemoveAt shifts later items down one slot, so the index is not advanced;
                    // moving on would skip the item now at i.
                    this.RemoveAt(i);
                    continue;
                }

                i++;
            }

            return;
        }

        /// <summary>
        /// 设置子条件集合,若该集合不为空则在生成SQL条件串的时候将自动添加该子条件集合sql代码块
        /// 若未设置则该属性为空
        /// </summary>
        /// <param name="childCollection">子条件集合</param>
        /// <param name="childCondRel">子条件关联符</param>
        public void SetChildCondCollection(CondCollection childCollection, CondRel childCondRel)
        {
            // Only the reference is stored, so later edits to the child collection appear in the
            // generated SQL. Passing null turns the child block off.
            m_ChildCondCollection = childCollection;
            m_ChildCondRel = childCondRel;
        }

        #endregion

        #region 重写

        /// <summary>
        /// 将查询条件转换成标准SQL条件串
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The parameters are thrown away here, so this text is usable only when no condition
            // needs a parameter.
            List<DbParameter> dbParams;
            return this.ToString(null, out dbParams);

        }


        #endregion

        #region 重写

        /// <summary>
        /// 将查询条件转换成标准SQL条件串
        /// </summary>
        /// <param name="postfix">后缀</param>
        /// <param name="dbParams">集合生成的数据库参数列表,以输出参数的形式返回,注意和postfix取值必须对应</param>
        /// <returns></returns>
        public string ToString(string postfix, out List<DbParameter> dbParams)
        {
            StringBuilder sqlBuilder;
            int i;
            DbParameter dbParam;
            List<DbParameter> childDbParams;

            dbParams = new List<DbParameter>();

            sqlBuilder = new StringBuilder();

            for (i = 0; i < this.Count; i++)
            {
                //如果不是第一个条件则添加条件关联符
                if (i > 0)
                {
                    // The connector of the first condition is never written; each later
                    // condition's own connector goes in front of it.
                    sqlBuilder.Append((this[i]).CondRel);
                    sqlBuilder.Append(" ");
                }

                //NotIN条件直接生成SQL条件代码块
                if (this[i].CondOpr == CondOpr.NotIN)
                {
                    // NOT IN conditions are written through ToString2, with one parameter for
                    // each value of their list.
                    List<DbParameter> notInParams;
                    sqlBuilder.Append(this[i].ToString2(postfix, out notInParams));
                    sqlBuilder.Append(" ");
                    dbParams.AddRange(notInParams);
                    continue;
                }

                //生成集合中第 i 个条件的SQL条件代码块
                sqlBuilder.Append(this[i].ToString(postfix, out dbParam));

                sqlBuilder.Append(" ");

                //如果返回的数据库参数不为空,表示进行了参数化处理,添加到输出参数列表中
                if (dbParam != null)
                {
                    // Parameters are added in the same order their conditions appear in the text.
                    dbParams.Add(dbParam);
                }
            }

            //如果子条件集合不为空,则将子条件加在父条件的后面
            if (m_ChildCondCollection != null)
            {
                if (m_ChildCondCollection.Count > 0)
                {
                    //父条件不为空时才添加子条件关联符
                    if (this.Count > 0)
                    {
                        // If the parent list is empty, the child block starts the string and its
                        // connector is left out, which avoids a leading AND/OR.
                        sqlBuilder.Append(m_ChildCondRel.ToString());
                    }

                    sqlBuilder.Append(" ");

                    // The child uses the same postfix as the parent, and its parameters come after
                    // the parent's. The child text is wrapped in parentheses to keep its grouping.
                    sqlBuilder.Append("(");
                    sqlBuilder.Append(m_ChildCondCollection.ToString(postfix, out childDbParams));
                    sqlBuilder.Append(")");

                    sqlBuilder.Append(" ");

                    //如果返回的数据库参数不为空,表示进行了参数化处理,添加到输出参数列表中
                    if (childDbParams != null)
                    {
                        dbParams.AddRange(childDbParams);
                    }
                }
            }

            // Each part is followed by a space, so the result normally ends with a trailing space.
            // With no conditions and no child conditions, the result is an empty string.
            return sqlBuilder.ToString();
        }

        #endregion
    }
}
