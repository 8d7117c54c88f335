/*
 * Pairs a column name with a sort direction and renders the pair as one ORDER BY term.
 */
namespace Ixdenex.DataAccessEx.Common
{
    using System;

    [Serializable]
    public class Order
    {
        private string m_ColName;
        private OrderBy m_OrderBy;

        /// <summary>
        /// The constructor is internal, so code outside this assembly creates instances through
        /// OrderCollection.AddOrder.
        /// </summary>
        internal Order(string colName, OrderBy orderBy)
        {
            this.m_ColName = colName;
            this.m_OrderBy = orderBy;
        }

        /// <summary>
        /// The enum's member name is used verbatim, so ("Name", OrderBy.Desc) gives "Name Desc".
        /// </summary>
        public override string ToString() => 
            (this.m_ColName + " " + this.m_OrderBy.ToString());

        internal string ColName
        {
            get => 
                this.m_ColName;
            set => this.m_ColName = value;
        }

        internal OrderBy OrderBy
        {
            get => 
                this.m_OrderBy;
            set => this.m_OrderBy = value;
        }
    }
}
