using System;
using Ixdenex.Abstracts;
using Ixdenex.Abstracts.DbUpdate.Models;
using Ixdenex.Middleware.Plugins.Components.DbUpdate;
using Xunit;

namespace Store.Tests
{
    /// <summary>The plug-in components (028): the local database update that DbService runs.</summary>
    public class Part028_ComponentsTests
    {
        private static DbUpdateInstance LocalDbUpdate()
        {
            // DbService builds this instance for the updater; it is internal to the components.
            var type = typeof(DbService).Assembly.GetType("Ixdenex.Middleware.Plugins.Components.DbUpdate.LocalDbUpdateInstance", true);
            return (DbUpdateInstance)Activator.CreateInstance(type, true);
        }

        [Fact]
        public void LocalDbUpdate_PlansEverySetFromAnEmptyDatabaseAndNothingOnceTheLastStepRan()
        {
            var instance = LocalDbUpdate();

            // A repeated version or step number in any set would block the whole update.
            var all = instance.GetUpdateSqlList(SystemType.tiger80, new DbVer(), out var maxVer, out var err);
            Assert.Null(err);
            Assert.Equal(37, maxVer.Ver);
            Assert.Equal(1, all[0].Version);
            Assert.Equal(1, all[0].ExecuteIndex);

            var none = instance.GetUpdateSqlList(SystemType.tiger80, maxVer, out _, out err);
            Assert.Null(err);
            Assert.Empty(none);
            Assert.NotEmpty(instance.GetDbObjects(SystemType.tiger80));
        }
    }
}
