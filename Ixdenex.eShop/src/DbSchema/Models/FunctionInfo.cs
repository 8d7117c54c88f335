/*
 * Describes a database function: its drop SQL fills the Schema_DropFunction resource template with
 * Name.
 */
namespace Ixdenex.eShop.DbSchema.Models
{
    public class FunctionInfo : DbObject
    {
        public override string GetRiskFreeDeleteSQL()
        {
            return string.Format(Resources.Sql.Schema_DropFunction, Name);
        }

        public override DbObjectType ObjectType
        {
            get { return DbObjectType.Function; }
        }
    }
}
