/*
 * Tests a DbHelper against a SQLite file that each test instance builds for itself. xUnit creates
 * a new instance for every test, so the constructor makes a temporary folder, creates the item
 * table and seeds rows 01, 02 and 03 with parameterised inserts. Dispose deletes that folder.
 * Query tests build their SQL from CondCollection and OrderCollection through SqlTextSelect, whose
 * ToString(out ps) returns both the text and the parameters to pass to ExecuteDataTable. Other
 * tests check commit and rollback across helpers, NOT IN with quoted names, SQL Server column
 * text, and UpdateTable write-back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using Ixdenex.DataAccessEx;
using Ixdenex.DataAccessEx.Common;
using Ixdenex.DataAccessEx.Tools;
using Xunit;

namespace Store.Tests
{
    public class DataAccessExTests : IDisposable
    {
        /// <summary>
        /// The Guid in "N" format gives each instance its own folder, so tests that run in parallel
        /// never share a database file.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "part004_" + Guid.NewGuid().ToString("N"));
        private readonly string conn;

        public DataAccessExTests()
        {
            // The test runner loads assemblies from shadow copies; the native SQLite.Interop built
            // beside them must sit beside System.Data.SQLite's copy too.
            string shadow = Path.GetDirectoryName(typeof(System.Data.SQLite.SQLiteConnection).Assembly.Location);
            string native = Path.Combine(shadow, "SQLite.Interop.dll");
            // Checking first keeps File.Copy, which will not overwrite, from throwing once an
            // earlier instance has already placed the file.
            if (!File.Exists(native) && File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SQLite.Interop.dll")))
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SQLite.Interop.dll"), native);

            Directory.CreateDirectory(dir);
            // Every helper opened in this instance's tests uses this string, so they all reach the
            // same file.
            conn = "Data Source=" + Path.Combine(dir, "report.db");
            using (DbHelper db = DbHelper.GetSqliteHelper(conn))
            {
                db.ExecuteNonQuery("create table item (item_no text primary key, item_name text, price numeric)");
                // The seed rows are 01 可乐 at 3.5, 02 可乐零度 at 4.0 and 03 雪碧 at 3.0. The counts and
                // row positions asserted below depend on exactly this set.
                foreach (var row in new[] { new object[] { "01", "可乐", 3.5 }, new object[] { "02", "可乐零度", 4.0 }, new object[] { "03", "雪碧", 3.0 } })
                {
                    db.ExecuteNonQuery("insert into item values (@no, @name, @price)",
                        DbTools.CreateDbParameter(DatabaseType.SQLITE, "@no", "", row[0]),
                        DbTools.CreateDbParameter(DatabaseType.SQLITE, "@name", "", row[1]),
                        DbTools.CreateDbParameter(DatabaseType.SQLITE, "@price", "", row[2]));
                }
            }
        }

        public void Dispose()
        {
            // A failed delete, for example while a handle still holds the file, is ignored so
            // cleanup never fails a test.
            try { Directory.Delete(dir, true); } catch { }
        }

        /// <summary>
        /// Turns the parameter list from ToString(out ps) into the array the Execute methods take.
        /// </summary>
        private static DbParameter[] Params(List<DbParameter> list) { return list.ToArray(); }

        [Fact]
        public void SqliteHelper_RunsConditionQueryOnTheFile()
        {
            var conds = new CondCollection { DatabaseType = DatabaseType.SQLITE };
            conds.AddCond("item_name", CondOpr.LikeRight, "可乐", CondRel.AND);
            // The price bound of 3.6 drops 01 (3.5) and 03 (3.0), leaving only 02 (4.0). That is
            // why a single row is expected.
            conds.AddCond("price", CondOpr.MoreAndEquals, 3.6, CondRel.AND);
            var orders = new OrderCollection();
            orders.AddOrder("item_no", OrderBy.DESC);
            var select = new SqlTextSelect(DatabaseType.SQLITE, "item", new[] { "item_no", "item_name" }, conds, orders);
            List<DbParameter> ps;
            string sql = select.ToString(out ps);

            using (DbHelper db = DbHelper.GetSqliteHelper(conn))
            {
                DataTable table = db.ExecuteDataTable(sql, Params(ps));
                Assert.Single(table.Rows);
                Assert.Equal("02", table.Rows[0]["item_no"]);

                // SQLite returns count(*) as a 64-bit integer, hence 3L.
                Assert.Equal(3L, db.ExecuteScalar("select count(*) from item"));
                DataSet all = db.ExecuteDataSet("select * from item order by item_no", null);
                // Ordered by item_no, index 2 is row 03.
                Assert.Equal("雪碧", all.Tables[0].Rows[2]["item_name"]);
            }
        }

        [Fact]
        public void SqliteHelper_CommitKeepsAndRollbackDropsTheRows()
        {
            using (DbHelper db = DbHelper.GetSqliteHelper(conn))
            {
                db.ExecuteScalar("select 1");
                db.BeginTransaction();
                db.ExecuteNonQuery("insert into item values ('04', '芬达', 3.2)");
                db.CommitTransaction();
            }
            using (DbHelper db = DbHelper.GetSqliteHelper(conn))
            {
                db.ExecuteScalar("select 1");
                db.BeginTransaction();
                db.ExecuteNonQuery("delete from item");
                // The helper that holds the open transaction already sees the delete, so its count
                // is 0 before the rollback.
                Assert.Equal(0L, db.ExecuteScalar("select count(*) from item"));
                db.RollbackTransaction();
            }
            // A fresh helper sees 4 rows: the 3 seeded rows plus the committed 04. The rolled-back
            // delete removed nothing.
            using (DbHelper db = DbHelper.GetSqliteHelper(conn))
                Assert.Equal(4L, db.ExecuteScalar("select count(*) from item"));
        }

        [Fact]
        public void SqliteHelper_SameHelperRunsOnAndStartsAgainAfterCommit()
        {
            using (DbHelper db = DbHelper.GetSqliteHelper(conn))
            {
                db.ExecuteScalar("select 1");
                db.BeginTransaction();
                db.ExecuteNonQuery("insert into item values ('04', '芬达', 3.2)");
                db.CommitTransaction();

                // This insert runs after the commit and before the next BeginTransaction. The
                // final count of 5 (3 + 04 + 05) shows the rollback undid only the delete.
                db.ExecuteNonQuery("insert into item values ('05', '美年达', 2.5)");
                db.BeginTransaction();
                db.ExecuteNonQuery("delete from item");
                db.RollbackTransaction();

                Assert.Equal(5L, db.ExecuteScalar("select count(*) from item"));
            }
        }

        [Fact]
        public void SqliteHelper_NotInConditionTakesNamesWithAQuote()
        {
            // The doubled quote in the SQL literal stores the name O'Brien as row 04.
            using (DbHelper db = DbHelper.GetSqliteHelper(conn))
                db.ExecuteNonQuery("insert into item values ('04', 'O''Brien', 2.0)");
            var conds = new CondCollection { DatabaseType = DatabaseType.SQLITE };
            // Excluding O'Brien (04) and 雪碧 (03) leaves 01 and 02 in ascending order. The quote
            // inside the value must not break the generated condition.
            conds.AddCond("item_name", CondOpr.NotIN, new[] { "O'Brien", "雪碧" }, CondRel.AND);
            var orders = new OrderCollection();
            orders.AddOrder("item_no", OrderBy.ASC);
            List<DbParameter> ps;
            string sql = new SqlTextSelect(DatabaseType.SQLITE, "item", new[] { "item_no" }, conds, orders).ToString(out ps);

            using (DbHelper db = DbHelper.GetSqliteHelper(conn))
            {
                DataTable table = db.ExecuteDataTable(sql, Params(ps));
                Assert.Equal(2, table.Rows.Count);
                Assert.Equal(new object[] { "01", "02" }, new[] { table.Rows[0]["item_no"], table.Rows[1]["item_no"] });
            }
        }

        [Fact]
        public void SqlTextSelect_SqlServerColumnsKeepTheirNames()
        {
            var select = new SqlTextSelect(DatabaseType.MSSQL, "t_bd_item_info", new[] { "base_price", "item_name as name" }, null);

            // Splitting on spaces and commas drops the layout, so only the order of the words is
            // compared.
            string[] words = select.ToString().Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);

            Assert.Equal(new[] { "select", "base_price", "item_name", "as", "name", "from", "t_bd_item_info" }, words);
        }

        [Fact]
        public void SqliteHelper_UpdateTableWritesAddedAndChangedRows()
        {
            using (DbHelper db = DbHelper.GetSqliteHelper(conn))
            {
                DataTable table = db.ExecuteDataTable("select item_no, item_name, price from item");
                table.Rows[0]["price"] = 9.9;
                table.Rows.Add("05", "美年达", 2.5);

                // A single call has to write both the changed price of row 01 and the added row
                // 05.
                db.UpdateTable(table, "item");

                Assert.Equal(9.9, Convert.ToDouble(db.ExecuteScalar("select price from item where item_no = '01'")));
                Assert.Equal("美年达", db.ExecuteScalar("select item_name from item where item_no = '05'"));
            }
        }
    }
}
