/*
 * Two concrete DbObject kinds that differ only in reporting Procedure or Function as their
 * DbObjectType.
 */
using Ixdenex.Abstracts;
using Ixdenex.Abstracts.DbUpdate;
using Ixdenex.Abstracts.DbUpdate.Models;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    public class DbProcedure : DbObject
    {
        public override DbObjectType DbObjectType => DbObjectType.Procedure;
    }
    public class DbFunction : DbObject
    {
        public override DbObjectType DbObjectType => DbObjectType.Function;
    }
}
