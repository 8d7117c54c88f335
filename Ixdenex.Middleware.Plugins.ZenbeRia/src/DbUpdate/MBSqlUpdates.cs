using System.Collections.Generic;
using Ixdenex.Abstracts;
using Ixdenex.Abstracts.DbUpdate.Models;

// This source lists the update sets MBSqlUpdate01 to MBSqlUpdate08 (MBDataUpdateInstance) but
// holds none of them, and nothing else in the project tells their statements. Each set here keeps
// only its version number and has no step, so the update runs the module's procedures and records
// the versions; the sets' own statements are open (see the README).
namespace Ixdenex.Middleware.Plugins.ZenbeRia.DbUpdate
{
    abstract class MBSqlUpdateWithoutSteps : UpdateSqlCollection
    {
        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {
            return new List<UpdateSql>();
        }
    }

    class MBSqlUpdate01 : MBSqlUpdateWithoutSteps { public override int Version => 1; }
    class MBSqlUpdate02 : MBSqlUpdateWithoutSteps { public override int Version => 2; }
    class MBSqlUpdate03 : MBSqlUpdateWithoutSteps { public override int Version => 3; }
    class MBSqlUpdate04 : MBSqlUpdateWithoutSteps { public override int Version => 4; }
    class MBSqlUpdate05 : MBSqlUpdateWithoutSteps { public override int Version => 5; }
    class MBSqlUpdate06 : MBSqlUpdateWithoutSteps { public override int Version => 6; }
    class MBSqlUpdate07 : MBSqlUpdateWithoutSteps { public override int Version => 7; }
    class MBSqlUpdate08 : MBSqlUpdateWithoutSteps { public override int Version => 8; }
}
