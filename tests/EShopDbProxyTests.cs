/*
 * These tests set the static DbProxy to a factory that returns the transparent proxy of StoreDb, a
 * RealProxy that fakes IEShopClientDb, then send queries, an update batch and a transaction
 * through it. Each test checks two things: what the caller gets back, and what StoreDb recorded in
 * its Calls, Methods and Params fields. DbProxy.Init is called again in each test, and again
 * inside one test, so every call goes to that test's own fake or to no connection at all.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Ixdenex.eShop.Abstracts;
using Ixdenex.eShop.Abstracts.Rpc;
using Ixdenex.eShop.DbSchema.Models;
using Xunit;

namespace Store.Tests
{
    public class EShopDbProxyTests
    {
        public class ShopRow { public string ShopNo { get; set; } public decimal Amount { get; set; } }
        public class CountRow { public int Total { get; set; } }

        // The store side of the RPC channel: answers as the plug-in host does, with a 4-byte length
        // and the serialized result sets, and keeps what it was sent.
        class StoreDb : RealProxy
        {
            /// <summary>
            /// One argument array per call, in call order; the tests read element 0 as the SQL
            /// text.
            /// </summary>
            public readonly List<object[]> Calls = new List<object[]>();
            /// <summary>
            /// Method names in call order, so a test can check that the rollback came after the
            /// failed commit.
            /// </summary>
            public readonly List<string> Methods = new List<string>();
            /// <summary>
            /// Set only when a QueryDataReader call arrives, from that call's parameters, so it
            /// holds the parameters of the last query.
            /// </summary>
            public Dictionary<string, object> Params;
            public StoreDb() : base(typeof(IEShopClientDb)) { }
            /// <summary>
            /// Every call made on the transparent proxy lands here and is answered by method name;
            /// any other method returns null.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                Calls.Add(call.Args);
                Methods.Add(call.MethodName);
                object ret = null;
                if (call.MethodName == "QueryDataReader")
                {
                    var shops = new DataTable();
                    shops.Columns.Add("ShopNo", typeof(string));
                    shops.Columns.Add("Amount", typeof(decimal));
                    shops.Rows.Add("01", 12.5m);
                    // The DBNull in the second row is read by the caller as 0m.
                    shops.Rows.Add("02", DBNull.Value);
                    var count = new DataTable();
                    count.Columns.Add("Total", typeof(int));
                    count.Rows.Add(2);
                    var ms = new MemoryStream();
                    // Writes a placeholder for the length prefix before the result sets are
                    // serialized.
                    ms.WriteInt32(0);
                    ProtoBuf.Data.DataSerializer.Serialize(ms, new DataTableReader(new[] { shops, count }));
                    ms.Position = 0;
                    // Rewinds and overwrites the placeholder with the size of the body without the
                    // prefix, so a 100-byte stream gets the prefix 96.
                    ms.WriteInt32((int)ms.Length - 4);
                    // Moves back to the end so that any output parameters are appended after the
                    // result sets.
                    ms.Seek(0, SeekOrigin.End);
                    // The second argument carries the query's parameters as serialized bytes.
                    var param = (IParameterContainer)ParameterContainer.Deserialize((byte[])call.Args[1]);
                    Params = param.GetParameters().ToDictionary(a => a.Key, a => a.Value.Value);
                    if (param.GetCount() > 0) param.SerializeOutputs(ms);
                    ret = ms.ToArray();
                }
                else if (call.MethodName == "CommitTrans")
                    return new ReturnMessage(new InvalidOperationException("commit failed"), call);
                else if (call.MethodName == "RollbackTrans")
                    ret = 1;
                else if (call.MethodName == "UpdateDb")
                {
                    // The batch arrives Snappy-compressed in a MemoryStream, so it is decompressed
                    // into a buffer sized from the compressed header before it is deserialized.
                    var packed = ((MemoryStream)call.Args[0]).ToArray();
                    var raw = new byte[Snappier.Snappy.GetUncompressedLength(packed)];
                    Snappier.Snappy.Decompress(packed, raw);
                    var data = DbUpdateData.Deserialize(new MemoryStream(raw, 0, raw.Length, false, true));
                    // Succeeds only for version 3 with exactly one script, "select 1"; Single
                    // throws if there is any other number of scripts.
                    ret = new DbUpdateResult { Succed = data.EshopDbVer == 3 && data.EShopUpdateSqls.Single().UpdateSQL == "select 1" };
                }
                return new ReturnMessage(ret, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void QueryMultipleReadsEachResultSetInTurn()
        {
            var store = new StoreDb();
            DbProxy.Init(() => (IEShopClientDb)store.GetTransparentProxy());
            using (var grid = DbProxy.QueryMultiple("select ShopNo, Amount from t where ShopNo like @p; select count(1) Total from t", new { p = "0%" }))
            {
                var shops = grid.Read<ShopRow>().ToList();
                Assert.Equal(new[] { "01", "02" }, shops.Select(s => s.ShopNo));
                Assert.Equal(12.5m, shops[0].Amount);
                Assert.Equal(0m, shops[1].Amount);
                Assert.Equal(2, grid.ReadFirst<CountRow>().Total);
                // Both result sets have already been read, so one more read throws.
                Assert.Throws<NotSupportedException>(() => grid.ReadFirst<CountRow>());
            }
            // Single proves that both statements went to the store in one call.
            Assert.Equal("select ShopNo, Amount from t where ShopNo like @p; select count(1) Total from t", store.Calls.Single()[0]);
            Assert.Equal("0%", store.Params["p"]);
        }

        [Fact]
        public void UpdateDbSendsCompressedScriptsAndNeedsAConnection()
        {
            var store = new StoreDb();
            DbProxy.Init(() => (IEShopClientDb)store.GetTransparentProxy());
            var data = new DbUpdateData { EshopDbVer = 3, EShopUpdateSqls = new List<SqlUpdateInfo> { new SqlUpdateInfo { ExecuteIndex = 1, UpdateSQL = "select 1" } } };
            Assert.True(DbProxy.UpdateDb(data).Succed);

            // With a factory that returns null, the query fails as a disconnection; ToList forces
            // the otherwise deferred query to run.
            DbProxy.Init(() => null);
            var ex = Assert.Throws<GalriDex.RpcException>(() => DbProxy.Query<ShopRow>("select 1").ToList());
            Assert.Equal(GalriDex.RpcError.ConnectionDisconnected, ex.Error);
        }

        // A remote commit that fails inside a using block: Dispose must still send the rollback, and
        // the commit's own error must reach the caller.
        [Fact]
        public void AFailedCommitIsRolledBackAndKeepsItsError()
        {
            var store = new StoreDb();
            DbProxy.Init(() => (IEShopClientDb)store.GetTransparentProxy());
            var ex = Assert.Throws<InvalidOperationException>(() =>
            {
                using (var trans = DbTransProxy.Create(null))
                {
                    DbProxy.Query<ShopRow>("select ShopNo, Amount from t where ShopNo like @p", new { p = "0%" }, trans).ToList();
                    trans.Commit();
                }
            });
            Assert.Equal("commit failed", ex.Message);
            Assert.Equal(new[] { "QueryDataReader", "CommitTrans", "RollbackTrans" }, store.Methods);
        }

        public class Part { public long id { get; set; } public string name { get; set; } }

        // Joined tables each return their key as id, so the default split names ("id", "id,id",
        // "id,id,id") repeat one column name: each split is the next id after the previous one.
        [Fact]
        public void MultiMappingSplitsAtEachRepeatedIdInTurn()
        {
            // Each call passes the DbProxy type for the number of parts, a map function that joins
            // the parts, and the split names; each expected string shows that every Part got its
            // own id and name.
            Func<Type, Delegate, string, string> read = TestSupport.MapRepeatedIds;
            Func<Part, string> s = p => p.id + " " + p.name;
            Assert.Equal("1 p1|2 p2", read(typeof(DbProxy<Part, Part>), (Func<Part, Part, string>)((a, b) => s(a) + "|" + s(b)), "id"));
            Assert.Equal("1 p1|2 p2|3 p3", read(typeof(DbProxy<Part, Part, Part>), (Func<Part, Part, Part, string>)((a, b, c) => s(a) + "|" + s(b) + "|" + s(c)), "id,id"));
            Assert.Equal("1 p1|2 p2|3 p3|4 p4", read(typeof(DbProxy<Part, Part, Part, Part>), (Func<Part, Part, Part, Part, string>)((a, b, c, d) => s(a) + "|" + s(b) + "|" + s(c) + "|" + s(d)), "id,id,id"));
        }
    }
}
