/*
 * Holds an ordered list of column conditions and renders them as one condition string, joined by
 * their relation words. Table names set on the collection are written onto every condition it
 * already holds. Conditions added later through AddCond also receive them. ToString walks the list
 * in order to build the text.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace Ixdenex.DataAccessEx.Common
{
    /// <summary>
    ///     作为列条件的集合，通过该集合可以方便的新增或查询了条件关系语句
    ///     每次新增联结条件后，联结关系需要在传入新的条件时所增加，如：AddCond("id",CondOpr.Equal,CondRel.AND)
    /// </summary>
    [Serializable]
    public class ColCondCollection : List<ColCond>
    {
        #region 属性
        /// <summary>
        ///     获取或设置条件集合的主属性，设置该属性可将集合中所有属性的主表名称更新为该属性值
        /// </summary>
        public string MainTabName {
            get { return m_MainTabName; } 
            // Assigns the new value, null or empty included, to every condition already held.
            // Conditions added later get it only through AddCond, not through a plain inherited
            // Add.
            set { m_MainTabName=value; foreach (ColCond cond in this) cond.MainTabName = m_MainTabName; }
        }
        private string m_MainTabName;
        /// <summary>
        ///     获取或设置条件集合的主属性，设置该属性可将集合中所有属性的子表名称更新为该属性值
        /// </summary>
        public string SubTabName {
            get { return m_SubTabName; }
            // Same stamping as MainTabName, applied to the sub table name.
            set { m_SubTabName=value; foreach (ColCond cond in this) cond.SubTabName= m_SubTabName; }
        }
        private string m_SubTabName;
        #endregion
        #region 构造函数
        /// <summary>
        ///     默认构造函数
        /// </summary>
        public ColCondCollection ()
        { }
        #endregion
        #region 公共方法
        /// <summary>
        ///     用于增加一个条件
        /// </summary>
        /// <param name="sqlCondition"></param>
        /// <param name="sqlCondRel"></param>
        public void AddCond (string sqlCondition,CondRel sqlCondRel) 
        {
            ColCond newCondition;
            newCondition=new ColCond(sqlCondition, sqlCondRel);
            // A null or empty collection name is not pushed, so the condition keeps whatever table
            // name ColCond gave it.
            if (!string.IsNullOrEmpty(m_MainTabName))
                newCondition.MainTabName=m_MainTabName;
            if(!string.IsNullOrEmpty(m_SubTabName))
                newCondition.SubTabName= m_SubTabName;
            this.Add(newCondition);
        }

        /// <summary>
        /// 增加一个条件
        /// </summary>
        /// <param name="sqlCondRel">条件（如果此条件非最后一个条件，联结另外一个条件的逻辑关系）</param>
        /// <param name="mainProperty"></param>
        /// <param name="sqlCondOpr"></param>
        /// <param name="subProperty"></param>
        public void AddCond (string mainProperty,CondOpr sqlCondOpr,string subProperty, CondRel sqlCondRel)
        {
            ColCond newCondition;
            newCondition=new ColCond(mainProperty,sqlCondOpr,subProperty,sqlCondRel);
            // Same rule as the other AddCond: only non-empty collection names overwrite the new
            // condition's table names.
            if (!string.IsNullOrEmpty(m_MainTabName))
                newCondition.MainTabName=m_MainTabName;
            if(!string.IsNullOrEmpty(m_SubTabName))
                newCondition.SubTabName=m_SubTabName;

            this.Add(newCondition);             
             
        }               
       
        /// <summary>
        /// 通过指定某个主属性删除关系式中的指定条件
        /// </summary>
        /// <param name="mainProperty">条件中的主属性</param>
        public void RemoveCond(string mainProperty)
        {
            //循环所有的条件
            //判断当前的条件中的主属性值是否等于传入的主属性值            
            int i = 0;           
            // The index advances only when nothing is removed, so the item shifted into slot i
            // is checked as well.
            while (i < this.Count)
            {
                if (this[i].MainProperty == mainProperty)
                {
                    // RemoveAt shifts later items down one slot. For main properties [a, a, b],
                    // removing a takes index 0 twice and leaves [b].
                    this.RemoveAt(i);
                }
                else
                    i++;
            }
        }
        #endregion
        #region 类级重载
        public override string ToString()
        {
            StringBuilder strBuilder=new StringBuilder();
            for (int i=0;i<this.Count;i++)
            {
                // The relation written before each later condition is that condition's own
                // CondRel, and the first condition's CondRel is never written. With c1 (AND) then
                // c2 (OR), the text is c1's text, "OR ", then c2's text, each followed by a space.
                if(i>0)
                {
                    strBuilder.Append(this[i].CondRel.ToString());
                    strBuilder.Append(" ");
                }
                // A NotIN condition adds no text of its own, though its relation word is still
                // written when it is not first.
                if(this[i].CondOpr!=CondOpr.NotIN)
                {
                    strBuilder.Append(this[i].ToString());
                    strBuilder.Append(" ");
                }
            }
            // An empty collection yields an empty string; otherwise the result ends with a space.
            return strBuilder.ToString();
        }
        #endregion
    }
}
