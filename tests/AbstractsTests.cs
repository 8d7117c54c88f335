/*
 * Drives the updater, hashing, product, logging and HTTP helpers through small in-memory or
 * loopback fakes and checks each result. Set and Instance supply versioned SQL steps and database
 * objects. MemoryUpdator overrides every storage hook with lists and flags, so RunUpdate's own
 * ordering, failure handling and record bookkeeping can be observed. The logging test changes
 * static log paths and restores them in finally. The HTTP test serves exactly two requests on a
 * local HttpListener.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Ixdenex.Abstracts;
using Ixdenex.Abstracts.DbUpdate;
using Ixdenex.Abstracts.DbUpdate.Models;
using Ixdenex.Abstracts.Http;
using Ixdenex.Abstracts.Product;
using Xunit;

namespace Store.Tests
{
    public class AbstractsTests
    {
        private class Set : UpdateSqlCollection
        {
            private readonly int version;
            private readonly int[] indexes;
            public Set(int version, params int[] indexes) { this.version = version; this.indexes = indexes; }
            public override int Version => version;
            /// <summary>
            /// Each step is numbered by its index and carries SQL text "v{version}.{index}", so an
            /// assertion on the texts shows both the order and the source set of every step.
            /// </summary>
            protected override List<UpdateSql> GetSqlList(SystemType systemType) =>
                indexes.Select(i => new UpdateSql(i, $"v{version}.{i}")).ToList();
        }

        private class Instance : DbUpdateInstance
        {
            public List<UpdateSqlCollection> Sets = new List<UpdateSqlCollection>();
            public List<DbObject> Objects = new List<DbObject>();
            protected override List<UpdateSqlCollection> GetSqlUpdateCollections() => Sets;
            public override List<DbObject> GetDbObjects(SystemType systemType) => Objects;
        }

        /// <summary>
        /// An updater over an in-memory "database", so RunUpdate's own sequence is what is run.
        /// </summary>
        private class MemoryUpdator : DbUpdator
        {
            public DbVer Ver;
            public List<DbObjectRecord> Records = new List<DbObjectRecord>();
            public List<string> Executed = new List<string>();
            public string FailOn;
            public bool Failed, Completed;

            public MemoryUpdator(DbUpdateInstance instance) : base(new DbUpdatorOptions(DatabaseType.MSSql, SystemType.tiger80, "rec", null), instance) { }
            protected override bool EnsureDbObjectTable(out Exception ex) { ex = null; return true; }
            /// <summary>
            /// Copies are returned so that the updater cannot change Records in place; changes
            /// reach Records only through SaveDbRecords.
            /// </summary>
            protected override List<DbObjectRecord> SelectDbDataRecords(out Exception ex) { ex = null; return Records.Select(r => new DbObjectRecord { Name = r.Name, MD5 = r.MD5 }).ToList(); }
            protected override DbVer GetDbVersion(out Exception ex) { ex = null; return Ver; }
            protected override void SaveDbVersion(DbVer dbVer) => Ver = dbVer;
            protected override void SaveDbRecords(List<DbObjectRecord> insertRecords, List<DbObjectRecord> updateRecords)
            {
                Records.AddRange(insertRecords);
                // Single throws if an updated name was never recorded, so an update aimed at an
                // unknown object fails the test rather than passing silently.
                foreach (var u in updateRecords) Records.Single(r => r.Name == u.Name).MD5 = u.MD5;
            }
            protected override bool ExecuteUpdateSql(UpdateSql sql, out Exception ex)
            {
                // The step whose text equals FailOn fails, and it is not added to Executed, so
                // Executed lists only the steps that succeeded before it.
                ex = sql.SQL == FailOn ? new Exception("failed " + sql.SQL) : null;
                if (ex == null) Executed.Add(sql.SQL);
                return ex == null;
            }
            protected override bool UpdateDbObject(DbObject dbObject, DbObjectRecord rec, out Exception ex) { ex = null; Executed.Add("create " + dbObject.Name); return true; }
            protected override void OnBeforeUpdate() { }
            protected override void OnUpdateError(Exception ex) => Failed = true;
            protected override void OnUpdateCompleted() => Completed = true;
        }

        [Fact]
        public void Update_list_takes_pending_steps_in_version_then_index_order()
        {
            var inst = new Instance();
            // The sets are added out of version order, and set 3 lists its indexes as 2, 1, so the
            // expected order has to come from sorting.
            inst.Sets.Add(new Set(3, 2, 1));
            inst.Sets.Add(new Set(1, 1, 2));
            inst.Sets.Add(new Set(2, 1, 2, 3));

            // With the database at 2.1, step v2.1 is already applied, which leaves 2.2, 2.3, 3.1
            // and 3.2; the highest of these, 3.2, comes back as maxVer.
            var list = inst.GetUpdateSqlList(SystemType.tiger80, new DbVer { Ver = 2, SubVer = 1 }, out var maxVer, out var err);

            Assert.Null(err);
            Assert.Equal(new[] { "v2.2", "v2.3", "v3.1", "v3.2" }, list.Select(s => s.SQL));
            Assert.Equal(new[] { 2, 2, 3, 3 }, list.Select(s => s.Version));
            Assert.Equal(3, maxVer.Ver);
            Assert.Equal(2, maxVer.SubVer);
        }

        [Fact]
        public void Update_list_refuses_bad_sets_as_a_whole()
        {
            var dupVersion = new Instance();
            dupVersion.Sets.Add(new Set(1, 1));
            dupVersion.Sets.Add(new Set(1, 2));
            // Two sets with version 1 refuse the whole list, and the error text must name the
            // repeated version.
            Assert.Empty(dupVersion.GetUpdateSqlList(SystemType.tiger80, new DbVer(), out _, out var err1));
            Assert.Contains("1", err1);

            var dupIndex = new Instance();
            dupIndex.Sets.Add(new Set(1, 1, 2));
            // Index 1 is repeated inside the version 2 set, and version 0 is refused below, so
            // neither of these inputs yields any steps.
            dupIndex.Sets.Add(new Set(2, 1, 1));
            Assert.Empty(dupIndex.GetUpdateSqlList(SystemType.tiger80, new DbVer(), out _, out var err2));
            Assert.NotNull(err2);

            var zero = new Instance();
            zero.Sets.Add(new Set(0, 1));
            Assert.Empty(zero.GetUpdateSqlList(SystemType.tiger80, new DbVer(), out _, out var err3));
            Assert.NotNull(err3);
        }

        [Fact]
        public void RunUpdate_runs_steps_saves_version_and_recreates_only_changed_objects()
        {
            var inst = new Instance();
            inst.Sets.Add(new Set(1, 1, 2));
            inst.Objects.Add(DbObject.CreateView(2, "v_b", "create view v_b as select 2", null));
            inst.Objects.Add(DbObject.CreateView(1, "v_a", "create view v_a as select 1", null));
            inst.Objects.Add(DbObject.CreateFunction(3, "f_same", "create function f_same", null));
            var up = new MemoryUpdator(inst);
            up.Records.Add(new DbObjectRecord { Name = "v_b", MD5 = "old" });
            // f_same is recorded with the hash of its current text, and v_b with a stale one; v_a
            // has no record at all.
            up.Records.Add(new DbObjectRecord { Name = "f_same", MD5 = HashUtility.GetMd5("create function f_same") });

            var r = up.RunUpdate();

            Assert.True(r.Succed, r.Exception?.Message);
            Assert.True(up.Completed);
            // Steps run before objects. Objects run by their first argument, so v_a (1) comes
            // before v_b (2). f_same is skipped because its hash is unchanged.
            Assert.Equal(new[] { "v1.1", "v1.2", "create v_a", "create v_b" }, up.Executed);
            Assert.Equal(1, up.Ver.Ver);
            Assert.Equal(2, up.Ver.SubVer);
            // v_b's stale record is rewritten with the new hash, and v_a gets a record it did not
            // have before.
            Assert.Equal(HashUtility.GetMd5("create view v_b as select 2"), up.Records.Single(x => x.Name == "v_b").MD5);
            Assert.Contains(up.Records, x => x.Name == "v_a");
        }

        [Fact]
        public void RunUpdate_stops_at_the_first_failed_step_without_saving_the_version()
        {
            var inst = new Instance();
            inst.Sets.Add(new Set(1, 1, 2, 3));
            inst.Objects.Add(DbObject.CreateView(1, "v_a", "create view v_a as select 1", null));
            // Failing on v1.2 of steps 1.1 to 1.3 means v1.1 runs, v1.3 never runs, and the error
            // step names 1.2.
            var up = new MemoryUpdator(inst) { FailOn = "v1.2" };

            var r = up.RunUpdate();

            Assert.False(r.Succed);
            Assert.Equal("failed v1.2", r.Exception.Message);
            Assert.Contains("ver:1, subVer:2", r.ErrorStep);
            Assert.True(up.Failed);
            Assert.False(up.Completed);
            Assert.Equal(new[] { "v1.1" }, up.Executed);
            // Neither the version nor any object record is saved, and the view is never created.
            Assert.Equal(0, up.Ver.Ver);
            Assert.Empty(up.Records);
        }

        [Fact]
        public void Hash_and_add_on_serial_rules()
        {
            // This is the standard MD5 digest of "abc", as lowercase hex. The stream overload must
            // give the same value for the same bytes.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", HashUtility.GetMd5("abc"));
            Assert.Equal(HashUtility.GetMd5("abc"), HashUtility.GetMd5(new MemoryStream(Encoding.UTF8.GetBytes("abc"))));

            // The first three characters of the old serial are replaced by the new prefix. A
            // serial of only three characters throws instead.
            Assert.Equal("MRP12345678", ProductUtility.ValueAddSoftGetSerialNo("MRP", "TWX12345678"));
            Assert.Throws<ArgumentOutOfRangeException>(() => ProductUtility.ValueAddSoftGetSerialNo("MRP", "TWX"));
            Assert.Equal("tigerv29", ProductUtility.GetProductInfo(SystemType.tigerv29).DatabaseName);
            Assert.Null(ProductUtility.GetProductInfo(SystemType.unknown));
        }

        /// <summary>
        /// One folder for both logs, as the plug-ins set it; after Dispose the same day's lines
        /// still reach the files, and the error line reaches the error file, not the system one.
        /// </summary>
        [Fact]
        public void LogUtility_reopens_the_days_files_after_Dispose()
        {
            // The log paths are static, so they are saved here and restored in finally to keep
            // other tests unaffected.
            string oldSys = LogUtility.SysLogPath, oldErr = LogUtility.ErrorLogPath;
            string dir = Path.Combine(Path.GetTempPath(), "p014log_" + Guid.NewGuid().ToString("N"));
            // File names are expected to be the current date plus ".log" or "-Error.log".
            string day = DateTime.Now.ToString("yyyy-MM-dd");
            try
            {
                LogUtility.SysLogPath = LogUtility.ErrorLogPath = dir;
                LogUtility.WriteSysLog("sys one");
                LogUtility.WriteErrorLog("err one");
                LogUtility.Dispose();
                LogUtility.WriteSysLog("sys two");
                LogUtility.WriteErrorLog("err two");
                LogUtility.Dispose();

                string sys = File.ReadAllText(Path.Combine(dir, day + ".log"));
                string err = File.ReadAllText(Path.Combine(dir, day + "-Error.log"));
                Assert.Contains("sys one", sys);
                Assert.Contains("sys two", sys);
                Assert.DoesNotContain("err", sys);
                Assert.Contains("err one", err);
                Assert.Contains("err two", err);
            }
            finally
            {
                LogUtility.Dispose();
                LogUtility.SysLogPath = oldSys;
                LogUtility.ErrorLogPath = oldErr;
                try { Directory.Delete(dir, true); } catch (IOException) { }
            }
        }

        public class Reply { public string Name { get; set; } public int Count { get; set; } }

        [Fact]
        public async Task HttpClientService_posts_form_and_reads_json_on_loopback()
        {
            // TestSupport.FreePort supplies the port for the listener.
            int port = TestSupport.FreePort();
            var prefix = $"http://127.0.0.1:{port}/";
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(prefix);
                listener.Start();
                var served = Task.Run(async () =>
                {
                    for (int i = 0; i < 2; i++)
                    {
                        var ctx = await listener.GetContextAsync();
                        string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                        // A POST is answered with its content type (without parameters), its body
                        // and its X-Shop header joined by "|". Count is the body length: "a=1&b=x"
                        // gives 7.
                        string reply = ctx.Request.HttpMethod == "POST"
                            ? "{\"Name\":\"" + ctx.Request.ContentType.Split(';')[0] + "|" + body + "|" + ctx.Request.Headers["X-Shop"] + "\",\"Count\":" + body.Length + "}"
                            : "{\"Name\":\"get\",\"Count\":1}";
                        var bytes = Encoding.UTF8.GetBytes(reply);
                        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        ctx.Response.Close();
                    }
                });

                var posted = await HttpClientService.Instance.PostFormAsync<Reply>(prefix + "form",
                    new[] { new KeyValuePair<string, string>("a", "1"), new KeyValuePair<string, string>("b", "x") },
                    new[] { new KeyValuePair<string, string>("X-Shop", "S01") });
                Assert.Equal("application/x-www-form-urlencoded|a=1&b=x|S01", posted.Name);
                Assert.Equal(7, posted.Count);

                var got = await HttpClientService.Instance.GetAsync<Reply>(prefix + "get");
                Assert.Equal("get", got.Name);
                // Waiting on the serving task confirms that both requests reached the listener.
                Assert.True(served.Wait(TimeSpan.FromSeconds(10)));
            }
        }

        [Fact]
        public void RunUpdate_with_two_objects_of_one_name_reports_the_error_to_OnUpdateError()
        {
            var inst = new Instance();
            inst.Objects.Add(DbObject.CreateView(1, "v_a", "create view v_a as select 1", null));
            // Two objects share the name v_a. The run is expected to stop at ValidateDbObjects
            // before any step or object is executed.
            inst.Objects.Add(DbObject.CreateView(2, "v_a", "create view v_a as select 2", null));
            var up = new MemoryUpdator(inst);

            var r = up.RunUpdate();

            Assert.False(r.Succed);
            Assert.Equal("ValidateDbObjects", r.ErrorStep);
            Assert.True(up.Failed);
            Assert.False(up.Completed);
            Assert.Empty(up.Executed);
        }
    }
}
