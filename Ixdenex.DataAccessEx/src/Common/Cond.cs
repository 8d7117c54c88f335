/*
 * Builds one SQL condition fragment and the ADO.NET parameters that go with it. A condition is
 * either raw text with CondOpr.None or a column, an operator and a value. ToString emits "column
 * operator @param" along with a single DbParameter. ToString2 expands a NotIN value into one
 * parameter per element. Both methods build the same base parameter name, and both read
 * DatabaseType, which the constructors do not assign.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using Ixdenex.DataAccessEx.Tools;

namespace Ixdenex.DataAccessEx.Common
{
	/// <summary>
	/// SQL条件类
	/// </summary>
	[Serializable]
	public class Cond
	{
		#region private Property
		/// <summary>
		/// Holds either a column name or, when built from the two-argument constructor, a whole
		/// condition text that is emitted verbatim.
		/// </summary>
		private string m_colName;
        private CondRel m_CondRel;
        private CondOpr m_ConOpr;
        private string m_DbParamName;
        private object m_queryValue;
        /// <summary>
        /// Left at its default by every constructor; it is set only through the DatabaseType
        /// property and passed to DbTools.CreateDbParameter.
        /// </summary>
        private DatabaseType m_DatabaseType;
		#endregion

        #region 构造函数
        /// <summary>
        /// With CondOpr.None, ToString returns the text unchanged and creates no parameter.
        /// </summary>
        internal Cond(string sqlCondition, CondRel sqlCondRel)
		{
			m_colName = sqlCondition;
			m_ConOpr = CondOpr.None;
			m_queryValue = null;
			m_CondRel = sqlCondRel;
			m_DbParamName = null;
        }

	    internal Cond(string colName, CondOpr sqlCondOpr, object queryValue, CondRel sqlCondRel)
	    {
	        m_colName = colName;
	        m_ConOpr = sqlCondOpr;
	        m_queryValue = queryValue;
	        m_CondRel = sqlCondRel;
	        m_DbParamName = null;
	    }

        /// <summary>
        /// A non-empty dbParamName replaces the generated column-plus-number part of the parameter
        /// name.
        /// </summary>
        internal Cond(string colName, CondOpr sqlCondOpr, object queryValue, CondRel sqlCondRel, string dbParamName)
        {
            m_colName = colName;
            m_ConOpr = sqlCondOpr;
            m_queryValue = queryValue;
            m_CondRel = sqlCondRel;
            m_DbParamName = dbParamName;
        }

        #endregion

        #region public Method
        public override string ToString()
        {
            DbParameter param = null;
            // Uses no postfix and discards the parameter, so only the SQL text is returned.
            return ToString(null, out param);
        }
        #endregion

        #region private Method
        /// <param name="postfix">参数化名称后面的后缀</param>
        internal string ToString(string postfix, out DbParameter dbParam)
        {
            var str = new StringBuilder();
            str.Append(m_colName);
            dbParam = null;
            // Raw conditions end here, and dbParam stays null.
            if (m_ConOpr == CondOpr.None)
            {
                return str.ToString();
            }
            str.Append(" ");
            str.Append(m_ConOpr);
            str.Append(" ");
            // For column "Age", no DbParamName and postfix "2", the name is "@Age_" plus the value
            // of DbTools.GetRandomNum(3) plus "_2". Passing a postfix keeps names distinct when
            // several conditions are combined.
            string paramName = "@" + (string.IsNullOrEmpty(m_DbParamName) ? m_colName + "_" + DbTools.GetRandomNum(3) : m_DbParamName) + (string.IsNullOrEmpty(postfix) ? "" : "_" + postfix);
            str.Append(paramName);
            string prefix = null;
            string suffix = null;
            // Like wraps the value as "%abc%", LikeLeft gives "%abc" and LikeRight gives "abc%".
            if (m_ConOpr == CondOpr.Like || m_ConOpr == CondOpr.LikeLeft)
            {
                prefix = "%";
            }
            if (m_ConOpr == CondOpr.Like || m_ConOpr == CondOpr.LikeRight)
            {
                suffix = "%";
            }
            // The parameter value is the string concatenation of prefix, value and suffix, so it
            // is a string even for non-string values, and a null value becomes "".
            dbParam = DbTools.CreateDbParameter(m_DatabaseType, paramName, "", prefix + m_queryValue + suffix);
            return str.ToString();
        }

        /// <param name="postfix">参数化名称后面的后缀</param>
        internal string ToString2(string postfix, out List<DbParameter> dbParams)
        {
            var str = new StringBuilder();
            str.Append(m_colName);
            str.Append(" ");
            dbParams = new List<DbParameter>();
            // NotIN is the only operator that adds an operator and a value list to the column
            // text.
            if (m_ConOpr == CondOpr.NotIN)
            {
                List<string> list = new List<string>();
                string paramName = "@" + (string.IsNullOrEmpty(m_DbParamName) ? m_colName + "_" + DbTools.GetRandomNum(3) : m_DbParamName) + (string.IsNullOrEmpty(postfix) ? "" : "_" + postfix);
                // The value must implement IEnumerable, or the cast throws InvalidCastException.
                foreach (object item in (System.Collections.IEnumerable)this.QueryValue)
                {
                    // One parameter for each value of the list.
                    list.Add(paramName + "_" + list.Count);
                    dbParams.Add(DbTools.CreateDbParameter(m_DatabaseType, list[list.Count - 1], "", item));
                }
                // For values 5 and 7, this yields "@name_0,@name_1", which is placed inside
                // parentheses after the operator.
                string val = string.Join(",", list.ToArray());
                str.Append(this.CondOpr.ToString() + " (" + val + ")");
            }

            return str.ToString();
        }
        #endregion

        #region setter/getter
        internal string ColName
        {
            get { return m_colName; }
            set { m_colName = value; }
        }

        internal CondOpr CondOpr
        {
            get { return m_ConOpr; }
            set { m_ConOpr = value; }
        }

        internal CondRel CondRel
        {
            get { return m_CondRel; }
            set { m_CondRel = value; }
        }

        internal string DbParamName
        {
            get { return m_DbParamName; }
            set { m_DbParamName = value; }
        }

        internal object QueryValue
        {
            get { return m_queryValue; }
            set { m_queryValue = value; }
        }

        public DatabaseType DatabaseType
        {
            get { return m_DatabaseType; }
            set { m_DatabaseType = value; }
        }
        #endregion
	}
}
