/*
 * Describes a stored procedure: its drop SQL fills the Schema_DropProcedure resource template with
 * Name, and ObjectType reports Procedure.
 */
namespace Ixdenex.eShop.DbSchema.Models
{
    public class ProcedureInfo : DbObject
    {
        public override string GetRiskFreeDeleteSQL()
        {
            return string.Format(Resources.Sql.Schema_DropProcedure, Name);
        }

        public override DbObjectType ObjectType
        {
            get { return DbObjectType.Procedure; }
        }
    }
}
