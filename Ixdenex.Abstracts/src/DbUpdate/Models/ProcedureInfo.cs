/*
 * A stored procedure object whose DbObjectType is fixed to Procedure, which tells it apart from
 * the other DbObject kinds.
 */
namespace Ixdenex.Abstracts.DbUpdate.Models
{
    /// <summary>
    /// 存储过程
    /// </summary>
    public class ProcedureInfo : DbObject
    {
        public override DbObjectType DbObjectType
        {
            get
            {
                return DbObjectType.Procedure;
            }
        }
    }
}
