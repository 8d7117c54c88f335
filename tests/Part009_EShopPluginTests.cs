using System.Collections.Generic;
using System.IO;
using Ixdenex.eShop.DbSchema.Models;
using Ixdenex.Middleware.Plugins.EShop;
using Xunit;

namespace Store.Tests
{
    /// <summary>
    /// The old eShop plug-in (009): the store-database service it attaches to its RPC client.
    /// </summary>
    public class Part009_EShopPluginTests
    {
        [Fact]
        public void UpdateDb_DecodesTheServersCompressedBatchAndRunsItAgainstTheStoreDatabase()
        {
            // The eShop server packs an update batch as 005 DbProxy.UpdateDb does: serialized, then
            // Snappy-compressed, in a MemoryStream.
            var data = new DbUpdateData
            {
                EshopDbVer = 3,
                MaxEshopDbVer = 4,
                EShopUpdateSqls = new List<SqlUpdateInfo> { new SqlUpdateInfo { ExecuteIndex = 1, UpdateSQL = "select 1" } },
            };
            byte[] raw;
            using (var ms = new MemoryStream())
            {
                data.Serialize(ms);
                raw = ms.ToArray();
            }
            var packed = new byte[Snappier.Snappy.GetMaxCompressedLength(raw.Length)];
            int size = Snappier.Snappy.Compress(raw, packed);

            // No SQL Server here: a loopback port that refuses the connection.
            var service = new EShopClientDbService(Ixdenex.Abstracts.SystemType.tigerv81, "Data Source=127.0.0.1,1;Initial Catalog=store;User ID=sa;Password=x;Connect Timeout=2");
            var result = service.UpdateDb(new MemoryStream(packed, 0, size, false, true));

            // The batch was decoded and handed to the executor, which reports the database failure
            // instead of throwing.
            Assert.False(result.Succed);
            Assert.Contains("SqlException", result.ErrorMsg);
        }
    }
}
