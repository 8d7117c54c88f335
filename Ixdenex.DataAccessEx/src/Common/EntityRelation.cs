/*
 * Collects table-to-table relations and renders them as one chained join clause. In list order,
 * each relation adds its join keyword, its sub table and its condition text from
 * ColCondCollection.ToString. A later relation can build on a table already named earlier.
 */
using System;
using System.Collections.Generic;

namespace Ixdenex.DataAccessEx.Common
{
    /// <summary>
    /// 实体关系
    /// </summary>
    public class EntityRelation:List<PropertyRelation>
    {
        #region 构造函数
        /// <summary>
        ///     默认构造函数
        /// </summary>
        public EntityRelation ()
        { }
        #endregion
        #region 公共方法
        /// <summary>
        /// 添加实体关系
        /// </summary>
        /// <param name="mainTabName"></param>
        /// <param name="subTabName"></param>
        /// <param name="colCollection"></param>
        /// <param name="tabRel"></param>
        public void AddRelation (string mainTabName,string subTabName,ColCondCollection colCollection,TableRel tabRel)
        {
            // The PropertyRelation constructor stamps both table names onto the passed collection,
            // which is stored by reference rather than copied.
            this.Add(new PropertyRelation(mainTabName,subTabName,colCollection,tabRel));
        }
        #endregion
        #region 类级重载
        public override string ToString()
        {
            string relctx="";
            foreach(PropertyRelation proRel in this)
            {
                // This is a substring test on the text built so far. With A→B then B→C, B already
                // appears, so the second relation continues after "A inner join B on …" with "
                // left join C on …". A null name makes Contains throw, and an empty name is never
                // prepended.
                if(!relctx.Contains(proRel.MainTabName))
                {
                    //如果不存在联结
                    relctx+=proRel.MainTabName;
                }
                // A TabRel outside these three cases writes no join word before the sub table.
                if(proRel.TabRel==TableRel.Inner)
                {
                    //内联接
                    relctx+=" inner join ";
                }
                else if(proRel.TabRel==TableRel.Left)
                {
                    //左联接
                    relctx+=" left join ";
                }
                else if(proRel.TabRel==TableRel.Right)
                {
                    relctx+=LookupText(3378);
                }
                
                // LookupText returns object, so the concatenation uses its ToString, and a null
                // result adds nothing.
                relctx+=" "+proRel.SubTabName+" on "+proRel.ConCollection.ToString()+LookupText(3420);
            }//end of foreach

            return relctx;
        }
        #endregion

        internal static object LookupText(int id)
        {
            return ResourceStore.StringTable.Get(id);
        }
    }
}
