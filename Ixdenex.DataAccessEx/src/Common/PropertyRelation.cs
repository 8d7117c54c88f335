/*
 * Describes one join between a main table and a sub table: the join kind and the column conditions
 * that link them. Construction binds the given condition collection to both table names.
 */
using System;

namespace Ixdenex.DataAccessEx.Common
{
    /// <summary>
    /// 属性之间关系
    /// </summary>
    [Serializable]
    public class PropertyRelation
    {
        private string m_MainTabName;
        private string m_SubTabName;
        private ColCondCollection m_colCollection;
        private TableRel m_TabRel;

        #region 属性
        /// <summary>
        /// 获取或设置主表名称
        /// </summary>
        public string MainTabName {
            get { return m_MainTabName; }
            // Changing this name after construction does not update the condition collection or
            // its conditions.
            set { m_MainTabName=value; }
        }
        /// <summary>
        /// 获取或设置关联表名称
        /// </summary>
        public string SubTabName {
            get { return m_SubTabName; }
            // Like MainTabName, a later change here is not passed on to the conditions.
            set { m_SubTabName=value; }
        }
        /// <summary>
        /// 获取或设置联结关系
        /// </summary>
        public TableRel TabRel {
            get { return m_TabRel; }
            set { m_TabRel=value; }
        }
        /// <summary>
        /// 获取或设置列属性条件集合
        /// </summary>
        public ColCondCollection ConCollection {
            get { return m_colCollection; }
            // A collection assigned here is stored as given; its table names are not set from this
            // relation.
            set { m_colCollection=value; }
        }
        #endregion
        #region 构造函数
        /// <summary>
        ///     构造函数，需指明主表，关联表，列属性条件集合以及关联关系
        /// </summary>
        /// <param name="mainTabName">主表名称</param>
        /// <param name="subTabName">关联表名称</param>
        /// <param name="colCollection">列属性条件集合</param>
        /// <param name="tableRel">关联关系</param>
        public PropertyRelation (string mainTabName,string subTabName,ColCondCollection colCollection,TableRel tableRel)
        {
            m_MainTabName=mainTabName;
            m_SubTabName=subTabName;
            // The caller's collection is kept by reference, so later changes made through either
            // side are seen by both.
            this.m_colCollection=colCollection;
            // Setting the collection's names rewrites every condition already in it and makes
            // later AddCond calls use them. A null colCollection throws a NullReferenceException
            // here.
            m_colCollection.MainTabName=mainTabName;
            m_colCollection.SubTabName=subTabName;
            
            m_TabRel=tableRel;
        }
        #endregion
    }
}
