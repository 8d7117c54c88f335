/*
 * A database view object whose DbObjectType is always View.
 */
namespace Ixdenex.Abstracts.DbUpdate.Models
{
    //视图
    public class ViewInfo : DbObject
    {
        public override DbObjectType DbObjectType
        {
            get
            {
                return DbObjectType.View;
            }
        }
    }
}
