using System;
using System.Collections.Generic;
using System.Linq;
using Ixdenex.Abstracts;
using Ixdenex.Abstracts.DbUpdate.Models;
using Ixdenex.eShopCore.CommModels.SyncModels;
using Ixdenex.Middleware.Plugins.Components;
using Ixdenex.Middleware.Plugins.Components.DbUpdate;
using Xunit;

namespace Store.Tests
{
    /// <summary>The plug-in components: the local database update that DbService runs.</summary>
    public class PluginComponentsTests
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

        [Fact]
        public void LocalDataSync_SplitBatchesKeepTheDeletionOfTheirSlice()
        {
            // One deletion between two slices of updated rows, as GetSyncChangedRecords reads
            // them: slice 0 up to the deletion, slice 1 up to the sentinel stamped "now".
            var deletedAt = new DateTime(2024, 5, 6, 10, 0, 0);
            var detail = new SyncChangedDetail
            {
                TenantId = "T1",
                UploadPointDate = deletedAt.AddHours(1),
                Updated = new Dictionary<int, object[]> { { 0, new object[] { 1, 2, 3 } }, { 1, new object[] { 4 } } },
                Deleted = new[] { new KeyValuePair<string, DateTime>("K1", deletedAt), new KeyValuePair<string, DateTime>("", deletedAt.AddHours(1)) }
            };

            var batches = new LocalDataSyncService().GetSyncLocalDataDetailCompletedData(detail, 2);

            // Slice 0 is cut into two batches, slice 1 fits in one; each carries its slice's cut-off.
            Assert.Equal(3, batches.Count);
            Assert.All(batches, b => Assert.Equal(3, b.MaxSyncTimes));
            Assert.Equal(new[] { "K1", "K1", "" }, batches.Select(b => b.Deleted.Single().Key).ToArray());
        }
    }
}
