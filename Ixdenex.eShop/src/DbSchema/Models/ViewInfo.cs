/*
 * Describes a database view and builds the statement that drops it.
 */
using System;

namespace Ixdenex.eShop.DbSchema.Models
{
    public class ViewInfo : DbObject
    {
        public override DbObjectType ObjectType { get { return DbObjectType.View; } }

        public override string GetRiskFreeDeleteSQL()
        {
            // Doubling each closing bracket keeps the name inside one bracketed identifier, so a
            // name a]b becomes [a]]b].
            return string.Format("DROP VIEW [{0}] ", this.Name == null ? null : this.Name.Replace("]", "]]"));
        }
    }
}
