/*
 * A list of Order terms that AddOrder fills; ToString joins them, in insertion order, into an
 * ORDER BY clause.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Ixdenex.DataAccessEx.Common
{
    [Serializable]
    public class OrderCollection : List<Order>
    {
        public void AddOrder(string colName, OrderBy orderBy)
        {
            Order item = new Order(colName, orderBy);
            Add(item);
        }

        public override string ToString()
        {
            // An empty collection yields null rather than an empty string.
            if (Count <= 0)
            {
                return null;
            }
            StringBuilder sb = new StringBuilder();
            sb.Append(" ORDER BY ");
            for (int i = 0; i < Count; i++)
            {
                // The comma goes before every term except the first, so two orders give " ORDER BY
                // Name Asc,Id Desc".
                if (i > 0)
                {
                    sb.Append(",");
                }
                sb.Append(this[i].ToString());
            }
            return sb.ToString();
        }
    }
}
