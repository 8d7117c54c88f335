/*
 * Holds one SQL condition fragment and renders it as text through ToString. It stores either a raw
 * condition string as the main property with no operator, or a main property, an operator and a
 * sub property for a comparison. Each optional table name is written with a dot in front of its
 * own side when it is non-empty. The relation value is kept with the condition and changed through
 * an internal property, but it never enters the rendered text.
 */
using System;
using System.Linq;
using System.Text;

namespace Ixdenex.DataAccessEx.Common
{
    /// <summary>
    /// 列辅助类型（内建类型）
    /// </summary>
    [Serializable()]
    public class ColCond
    {
        /// <summary>
        /// 扩展构造（参数比较模式）
        /// </summary>
        /// <param name="sqlCondition">SQL条件语句 ‘? lt 100’</param>
        internal ColCond(string sqlCondition, CondRel sqlCondRel)
        {
            // The whole condition text goes into the main property with the operator set to None.
            // ToString then emits it alone, optionally behind the main table prefix, and never
            // reads the unset sub property.
            this.m_MainProperty = sqlCondition;
            this.m_ConOpr = CondOpr.None;
            this.m_CondRel = sqlCondRel;
        }
        /// <summary>
        /// 扩展构造（比较模式）
        /// </summary>
        /// <param name="mainProperty">主关联列对象</param>
        /// <param name="sqlCondOpr">条件操作</param>
        /// <param name="subProperty">副关联列对象</param>
        /// <param name="sqlCondRel">条件关系</param>
        internal ColCond(string mainProperty, CondOpr sqlCondOpr, string subProperty, CondRel sqlCondRel)
        {
            // Both property names are stored as given, with no check or quoting; ToString writes
            // them verbatim around the operator text.
            this.m_MainProperty = mainProperty;
            this.m_SubProperty = subProperty;
            this.m_ConOpr = sqlCondOpr;
            this.m_CondRel = sqlCondRel;
        }

        /// <summary>
        /// 重写ToString
        /// </summary>
        /// <returns>
        /// 返回包含条件语句类的字符串信息
        /// </returns>
        public override string ToString()
        {
            // P and E stay empty unless the operator is a Like variant, so ordinary comparisons
            // render as main part, operator text and sub part with no quotes or wildcards.
            StringBuilder sqlCond = new StringBuilder();
            string P = "";string E = "";
            if (!string.IsNullOrEmpty(this.m_MainTabName))
            {
                sqlCond.Append(this.m_MainTabName + ".");
            }
            sqlCond.Append(this.m_MainProperty);
            // Like takes both the opening and the closing text. LikeLeft takes only the opening
            // quote and %, and LikeRight only the closing % and quote.
            if (m_ConOpr == CondOpr.LikeLeft || m_ConOpr == CondOpr.Like)
            {
                P = "'%";
            }
            if (m_ConOpr == CondOpr.LikeRight || m_ConOpr == CondOpr.Like)
            {
                E = "%'";
            }
           
            // The operator is written with its ToString text and no spaces around it, directly
            // between the main and sub parts.
            if (this.m_ConOpr != CondOpr.None)
            {
                sqlCond.Append(this.m_ConOpr.ToString());
               // The sub table prefix is added only when set; the quote and % sit before it, e.g.
               // T.NameLike'%U.Name%'.
               sqlCond.Append(P);
               if (!string.IsNullOrEmpty(this.m_SubTabName))
               {
                   sqlCond.Append(this.m_SubTabName + ".");
               }
                sqlCond.Append(this.m_SubProperty + E);
            }
            return sqlCond.ToString();
        }


        /// <summary>
        /// 主体表名
        /// </summary>
        public string MainTabName
        {
            get { return m_MainTabName; }
            set { m_MainTabName = value; }
        }

        /// <summary>
        /// 条件相关表名
        /// </summary>
        public string SubTabName
        {
            get { return m_SubTabName; }
            set { m_SubTabName = value; }
        }

        /// <summary>
        /// 条件主体属性名
        /// </summary>
        public string MainProperty
        {
            get { return m_MainProperty; }
            set { m_MainProperty = value; }
        }

        /// <summary>
        /// 条件相关属性名
        /// </summary>
        public string SubProperty
        {
            get { return m_SubProperty; }
            set { m_SubProperty = value; }
        }

        /// <summary>
        /// 条件操作
        /// </summary>
        internal CondOpr CondOpr
        {
            get { return m_ConOpr; }
            set { m_ConOpr = value; }
        }

        /// <summary>
        /// 条件关系
        /// </summary>
        internal CondRel CondRel
        {
            get { return m_CondRel; }
            set { m_CondRel = value; }
        }

        /// <summary>
        /// Every field may stay null. ToString treats a null or empty table name as absent and adds
        /// no dot for it.
        /// </summary>
        private string m_MainTabName;  //主体实体名称
        private string m_SubTabName;   //条件关联表名
        private string m_MainProperty; //主体属性名称
        private string m_SubProperty;  //主体关联属性名称
        /// <summary>
        /// Set by both constructors and exposed only internally; ToString does not read it.
        /// </summary>
        private CondRel m_CondRel;
        private CondOpr m_ConOpr;
    }
}
