/*
 * Drives DbProxy against an in-memory IClientDb that plays the plug-in's client side: parameter
 * containers cross as bytes, and replies come back in the byte layouts DbProxy reads. LoopClientDb
 * deserializes what it gets, fills the @out parameter, returns a fixed row count or a two-row
 * table, and counts commits. Members other than ExecuteNonQuery, QueryDataTable and CommitTrans
 * throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ixdenex.ZenbeRia.Abstracts.Models;
using Ixdenex.ZenbeRia.Abstracts.OfflineSystem;
using ParameterContainer = Ixdenex.eShop.Abstracts.Rpc.ParameterContainer;
using IParameterContainer = Ixdenex.eShop.Abstracts.Rpc.IParameterContainer;
using Xunit;

namespace Store.Tests
{
    public class OfflineSystemTests
    {
        /// <summary>
        /// Client side as the plug-in serves it: parameters arrive serialized, results go back in
        /// DbProxy's byte layouts. Records what it received.
        /// </summary>
        private class LoopClientDb : IClientDb
        {
            /// <summary>
            /// Last container received, kept so tests can read what DbProxy serialized; null until
            /// the first ExecuteNonQuery.
            /// </summary>
            public IParameterContainer Received;
            public int Commits;
            /// <summary>
            /// Transaction proxy passed with the last ExecuteNonQuery, so a test can check the
            /// isolation level DbProxy sent.
            /// </summary>
            public DbTransProxy LastTrans;

            public byte[] ExecuteNonQuery(string sql, byte[] parameters, DbTransProxy trans)
            {
                // Rebuilds a container from the bytes; it is not the caller's object, so outputs
                // set here return only through the reply.
                Received = ParameterContainer.Deserialize(parameters);
                LastTrans = trans;
                // The value the tests expect back in the caller's container: 42 has to travel in
                // the reply.
                Received.GetParameters()["@out"].Value = 42;
                using (var ms = new MemoryStream())
                {
                    // Reply layout: the affected-row count first (3 here), then the output
                    // parameters' values.
                    ms.WriteInt32(3);
                    Received.SerializeOutputs(ms);
                    return ms.ToArray();
                }
            }

            public byte[] QueryDataTable(string sql, byte[] parameters, DbTransProxy trans)
            {
                var table = new DataTable("t");
                table.Columns.Add("id", typeof(int));
                table.Columns.Add("name", typeof(string));
                table.Rows.Add(1, "a");
                table.Rows.Add(2, null);
                using (var ms = new MemoryStream())
                {
                    // Reserves four bytes for a length prefix before the table body.
                    ms.WriteInt32(0);
                    ProtoBuf.Data.DataSerializer.Serialize(ms, table);
                    ms.Position = 0;
                    // Rewinds and fills the prefix with the body's length: the stream's total
                    // length minus the four prefix bytes.
                    ms.WriteInt32((int)ms.Length - 4);
                    return ms.ToArray();
                }
            }

            public int CommitTrans(DbTransProxy trans) { Commits++; return 1; }

            /// <summary>
            /// Each member from here on throws, so any call DbProxy makes outside ExecuteNonQuery,
            /// QueryDataTable and CommitTrans fails the test.
            /// </summary>
            public Task<byte[]> ExecuteNonQueryAsync(string sql, byte[] parameters, DbTransProxy trans) { throw new NotSupportedException(); }
            public byte[] ExecuteScalar(string sql, byte[] parameters, DbTransProxy trans) { throw new NotSupportedException(); }
            public Task<byte[]> ExecuteScalarAsync(string sql, byte[] parameters, DbTransProxy trans) { throw new NotSupportedException(); }
            public byte[] QueryDataReader(string sql, byte[] parameters, DbTransProxy trans) { throw new NotSupportedException(); }
            public Task<byte[]> QueryDataReaderAsync(string sql, byte[] parameters, DbTransProxy trans) { throw new NotSupportedException(); }
            public byte[] QueryDataSet(string sql, byte[] parameters, DbTransProxy trans) { throw new NotSupportedException(); }
            public Task<byte[]> QueryDataSetAsync(string sql, byte[] parameters, DbTransProxy trans) { throw new NotSupportedException(); }
            public Task<byte[]> QueryDataTableAsync(string sql, byte[] parameters, DbTransProxy trans) { throw new NotSupportedException(); }
            public Task<int> CommitTransAsync(DbTransProxy trans) { throw new NotSupportedException(); }
            public int RollbackTrans(DbTransProxy trans) { throw new NotSupportedException(); }
            public Task<int> RollbackTransAsync(DbTransProxy trans) { throw new NotSupportedException(); }
            public Dictionary<string, string> GetSysOptions(string[] keys) { throw new NotSupportedException(); }
            public Task<Dictionary<string, string>> GetSysOptionsAsync(string[] keys) { throw new NotSupportedException(); }
            public Task<string> GetPriceTag(string branchNo, string barcode, string tag_name, Dictionary<string, object> data) { throw new NotSupportedException(); }
            public Task<string> RequestNewHandler(string method, string postdata) { throw new NotSupportedException(); }
            public Task<ZjjHandlerResult> RequestZbZjjHandler(string sql) { throw new NotSupportedException(); }
            public Task<string> PrintTicketNew(string branchNo, string flowNo) { throw new NotSupportedException(); }
            public Task<AjaxResp<List<DsctbarList>>> GetZKMList(SelectZKMRequest request) { throw new NotSupportedException(); }
            public Task<AjaxResp<DsctbarResult>> PrintZKM(PrintZKMRequest request) { throw new NotSupportedException(); }
        }

        [Fact]
        public void DbProxy_SendsParameters_ReadsRowCountAndOutputs_InsideATransaction()
        {
            var client = new LoopClientDb();
            var db = new DbProxy(client);
            // Each property of the anonymous object becomes a parameter named as the property,
            // without an @ prefix, as the lookups below show.
            var pc = new ParameterContainer(new { code = "A1", when = new DateTime(2024, 5, 6), id = Guid.Empty });
            pc.Add("@out", null, DbType.Int32, ParameterDirection.Output);

            var trans = db.GetTrans(IsolationLevel.ReadCommitted);
            // 3 is the row count LoopClientDb writes at the head of its reply.
            Assert.Equal(3, db.ExecuteNonQuery("update x set a=@code", pc, trans));

            // The output read from the reply is copied into the caller's container pc.
            Assert.Equal(42, pc.GetValue<int>("@out"));
            Assert.Equal("A1", client.Received.GetParameters()["code"].Value);
            Assert.Equal(new DateTime(2024, 5, 6), client.Received.GetParameters()["when"].Value);
            Assert.Equal(Guid.Empty, client.Received.GetParameters()["id"].Value);
            // The isolation level given to GetTrans reaches the client on the transaction proxy.
            Assert.Equal(IsolationLevel.ReadCommitted, client.LastTrans.IsolationLevel);

            trans.Commit();
            Assert.Equal(1, client.Commits);
            // After a commit the transaction is disposed, so committing again throws
            // ObjectDisposedException.
            Assert.Throws<ObjectDisposedException>(() => trans.Commit());
        }

        [Fact]
        public void Transaction_NeverUsed_CommitsWithoutTheClient_AndParameterNamesMustBeUnique()
        {
            var client = new LoopClientDb();
            var trans = new DbProxy(client).GetTrans();
            // No statement ran on this transaction, so Commit and Dispose complete without calling
            // the client.
            trans.Commit();
            trans.Dispose();
            Assert.Equal(0, client.Commits);

            var pc = new ParameterContainer();
            // A value added without a name gets a generated one, here @1 for the first.
            Assert.Equal("@1", pc.Add(5));
            // Reusing a name already in the container throws rather than replacing the value.
            Assert.Throws<NotSupportedException>(() => pc.Add("@1", 6));
        }

        [Fact]
        public void DbProxy_ReadsTablesWithNulls()
        {
            // LoopClientDb answers with the same two rows, the second with a null name, whatever
            // the SQL.
            var table = new DbProxy(new LoopClientDb()).GetDataTable("select id, name from t");
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal(typeof(int), table.Columns["id"].DataType);
            Assert.Equal("a", table.Rows[0]["name"]);
            // A null cell comes back as DBNull.Value.
            Assert.Equal(DBNull.Value, table.Rows[1]["name"]);
        }

        /// <summary>
        /// Row shape of each joined table: every table yields an id and a name column.
        /// </summary>
        public class Part { public long id { get; set; } public string name { get; set; } }

        // Joined tables each return their key as id, so the default split names ("id", "id,id,id",
        // "id,id,id,id,id,id") repeat one column name: each split is the next id after the previous one.
        [Fact]
        public void MultiMappingSplitsAtEachRepeatedIdInTurn()
        {
            // s flattens the mapped parts as "id name" joined by "|", so the order and the pairing
            // of each id with its name show in one string.
            Func<Type, Delegate, string, string> read = TestSupport.MapRepeatedIds;
            Func<Part[], string> s = ps => string.Join("|", ps.Select(p => p.id + " " + p.name));
            // Split names number one less than the types: 2 types take one id, 4 take three, 7
            // take six.
            Assert.Equal("1 p1|2 p2", read(typeof(DbProxy<Part, Part>), (Func<Part, Part, string>)((a, b) => s(new[] { a, b })), "id"));
            Assert.Equal("1 p1|2 p2|3 p3|4 p4", read(typeof(DbProxy<Part, Part, Part, Part>), (Func<Part, Part, Part, Part, string>)((a, b, c, d) => s(new[] { a, b, c, d })), "id,id,id"));
            Assert.Equal("1 p1|2 p2|3 p3|4 p4|5 p5|6 p6|7 p7", read(typeof(DbProxy<Part, Part, Part, Part, Part, Part, Part>),
                (Func<Part, Part, Part, Part, Part, Part, Part, string>)((a, b, c, d, e, f, g) => s(new[] { a, b, c, d, e, f, g })), "id,id,id,id,id,id"));
        }

        private class CommitFailsClientDb : LoopClientDb, IClientDb
        {
            /// <summary>
            /// new hides the base method, and re-listing IClientDb in the class header maps the
            /// interface's CommitTrans to this one, so calls made through the interface reach it.
            /// </summary>
            public new int CommitTrans(DbTransProxy trans) { throw new InvalidOperationException("commit failed"); }
        }

        // A commit that fails inside a using block reaches the caller as the database's own error,
        // not as an ObjectDisposedException thrown by Dispose.
        [Fact]
        public void FailedCommitInsideUsing_SurfacesTheDatabaseError()
        {
            var db = new DbProxy(new CommitFailsClientDb());
            var pc = new ParameterContainer(new { code = "A1" });
            pc.Add("@out", null, DbType.Int32, ParameterDirection.Output);
            // Record.Exception returns whatever leaves the using block, so the assertions see
            // which exception wins over Dispose.
            var ex = Record.Exception(() =>
            {
                using (var trans = db.GetTrans())
                {
                    // Running a statement first makes the transaction used, so Commit goes to the
                    // client; an unused one commits without it.
                    db.ExecuteNonQuery("update x set a=@code", pc, trans);
                    trans.Commit();
                }
            });
            // IsType is exact, so an ObjectDisposedException or a wrapper around the commit error
            // fails here.
            Assert.IsType<InvalidOperationException>(ex);
            Assert.Equal("commit failed", ex.Message);
        }
    }
}
