/*
 * A database function object that reports DbObjectType.Function, which tells it apart from views
 * and procedures.
 */
namespace Ixdenex.Abstracts.DbUpdate.Models
{
    /// <summary>
    /// 函数
    /// </summary>
    public class FunctionInfo : DbObject
    {
        public override DbObjectType DbObjectType
        {
            get
            {
                return DbObjectType.Function;
            }
        }
    }
}
