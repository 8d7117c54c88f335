using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Tiger.Utility;
using Tiger.Utility.DbAccess;
using Tiger.Utility.DBUpdate;
using Tiger.Utility.Product;
using Xunit;

namespace Store.Tests
{
    /// <summary>
    /// The maker's framework (Tiger.Utility): SQL Server executors without a server, product lookup and the
    /// licence check, database updates, settings saved to the config file, log files, enum descriptions
    /// and labels.
    /// </summary>
    public class TigerUtilityTests
    {
        // Nothing listens on port 1 of this machine; the client keeps retrying a refused
        // connection until its timeout, so the server setting carries a short one.
        private const string NoServer = "127.0.0.1,1;Connect Timeout=2";
        private const string NoServerConnection = "Server=127.0.0.1,1;Database=tiger80;User ID=u;Password=p;Connect Timeout=3";

        [Fact]
        public void Executor_without_server_throws_on_work_and_reports_false_on_test()
        {
            var executor = new MSSqlDbExecutor(NoServerConnection);
            Assert.False(executor.TestConnection());
            Assert.ThrowsAny<SqlException>(() => executor.ExecuteNonQuery("update t set a = @a", executor.MakeInParam("@a", 1)));
            Assert.ThrowsAny<SqlException>(() => executor.ExecuteDataSet("select 1"));
            Assert.ThrowsAny<SqlException>(() => executor.GetTransaction());
        }

        [Fact]
        public void Executor_sends_null_values_as_DBNull_and_skips_null_parameters()
        {
            var executor = new MSSqlDbExecutor(NoServerConnection);
            var p = (SqlParameter)executor.GetInParameter("@a", null);
            Assert.Equal(DBNull.Value, p.Value);
            // A parameter built elsewhere with a null value is turned into DBNull when the
            // command is prepared; the call then fails only for want of the server.
            var loose = new SqlParameter("@b", SqlDbType.VarChar) { Value = null };
            Assert.ThrowsAny<SqlException>(() => executor.ExecuteScalar("select @b", loose, null));
            Assert.Equal(DBNull.Value, loose.Value);
        }

        [Fact]
        public void Product_lookup_maps_systems_by_their_shared_numbers()
        {
            var products = ProductUtility.GetAllProducts();
            // The CylaNex console passes a number; 1 is the clothing system (gallatra).
            var clothing = products.Single(a => a.ProductType == (ProductType)1);
            Assert.Equal(ProductType.服装系统, clothing.ProductType);
            Assert.Equal("gallatra", clothing.ProductCode);
            Assert.Equal("tigerv28", products.Single(a => a.ProductType == ProductType.虎威自选超市V29).DatabaseName);
            Assert.Equal((int)Ixdenex.Abstracts.SystemType.fashion, (int)ProductType.虎威服装);
            // Systems with no database description are not listed.
            Assert.DoesNotContain(products, a => a.ProductType == ProductType.Retail);

            string cs = ProductUtility.GetSqlConnectionString("dbhost", clothing);
            Assert.Contains("server=dbhost", cs);
            Assert.Contains("database=gallatra", cs);
        }

        [Fact]
        public void Registration_check_stays_in_force()
        {
            var trial = ProductUtility.ValueAddSoftCheckRegistion1("", "");
            Assert.True(trial.IsSystemTrial);
            Assert.False(trial.IsRegistion);
            Assert.False(ProductUtility.ValueAddSoftCheckRegistion1("218888888885", "").IsRegistion);
            Assert.False(ProductUtility.ValueAddSoftCheckRegistion1("218888888885", "12345678901234").IsRegistion);
        }

        [Fact]
        public void Database_update_runs_only_scripts_for_the_system_and_stops_at_a_failure()
        {
            var clothing = ProductUtility.GetAllProducts().Single(a => a.ProductType == ProductType.服装系统);
            var others = new List<UpdateSqlInfo> { new UpdateSqlInfo { ExecuteIndex = 1, SupportSystems = new[] { ProductType.Retail }, UpdateSQL = "select 1" } };
            string errMsg;
            // Nothing lists the system, so the server is never reached.
            Assert.True(ProductUtility.ExecuteDBUpdate(others, NoServer, clothing, out errMsg));
            Assert.Equal("", errMsg);

            var procs = new List<ProcedureInfo> { new ProcedureInfo { ExecuteIndex = 1, ProcName = "pr_x", SupportSystems = new[] { ProductType.服装系统 }, CreateSQL = "create proc pr_x as select 1" } };
            Assert.False(ProductUtility.ExecuteDBUpdate(procs, NoServer, clothing, out errMsg));
            Assert.Contains("pr_x", errMsg);
        }

        [Fact]
        public void Settings_are_saved_to_the_program_config_and_an_absent_one_reads_empty()
        {
            // The test host's own config file (Store.Tests.dll.config) stands for the program's;
            // it is put back as it was. Mono reads appSettings once a run (its RefreshSection does
            // nothing), so the saved values are read from the file.
            const string key = "TigerUtilitySetting";
            string file = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath;
            string original = File.Exists(file) ? File.ReadAllText(file) : null;
            try
            {
                Assert.True(StringConfigFileHandler.SetConfigItem(key, "a"));
                Assert.True(StringConfigFileHandler.SetConfigItem(key, "b"));
                Assert.Equal("b", ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings[key].Value);
                // The Windows service closes the processes of this name; unset, it names none.
                Assert.Equal("", AppSettingsUtility.Instance.SystemProcessName);
            }
            finally
            {
                if (original == null)
                    File.Delete(file);
                else
                    File.WriteAllText(file, original);
            }
        }

        [Fact]
        public void Log_lines_go_under_their_title_to_the_daily_file_and_errors_to_their_own()
        {
            // The files are the "log" folder's beside the program (here the test assembly).
            string mark = Guid.NewGuid().ToString("N");
            LogHelper.WriteLog("Socket", "已连接 " + mark);
            LogHelper.WriteErrorLog("SocketRpc", "boom " + mark);
            string day = DateTime.Now.ToString("yyyy-MM-dd");
            string log = ReadLog(day + ".log");
            Assert.Contains("[Socket] 已连接 " + mark, log);
            Assert.DoesNotContain("boom " + mark, log);
            Assert.Contains("[SocketRpc] boom " + mark, ReadLog("error_" + day + ".log"));
        }

        private static string ReadLog(string name)
        {
            return TestSupport.ReadLogs(name);
        }

        private enum Code
        {
            [Description("成功")] Success = 0,
            Unnamed = 1,
        }

        [Fact]
        public void Enum_descriptions_read_both_ways()
        {
            Assert.Equal("成功", DescriptionEnumConverter.GetString(typeof(Code), 0));
            Assert.Equal("Unnamed", DescriptionEnumConverter.GetString(typeof(Code), 1));
            Assert.Equal("7", DescriptionEnumConverter.GetString(typeof(Code), 7));
            var converter = new DescriptionEnumConverter(typeof(Code));
            Assert.Equal("成功", converter.ConvertToString(Code.Success));
            Assert.Equal(Code.Success, converter.ConvertFromString("成功"));
        }

        [Fact]
        public void Label_is_drawn_at_its_size_and_sent_as_a_raster_command()
        {
            var master = new Tiger.Print.Converter.TagMaster { tag_name = "zkm_app_print", tag_size = "40*30", print_rotate = "0" };
            var details = new List<Tiger.Print.Converter.TagDetail>
            {
                new Tiger.Print.Converter.TagDetail { ele_type = "2", member = "dsct_px", text = "元", x = "2", y = "2", width = "30", height = "8", font_size = "12", display = "1" },
                new Tiger.Print.Converter.TagDetail { ele_type = "3", member = "item_subno", x = "2", y = "12", width = "36", height = "10", display = "1" },
                new Tiger.Print.Converter.TagDetail { ele_type = "1", text = "hidden", x = "0", y = "25", width = "40", height = "5", display = "0" },
            };
            var values = new Dictionary<string, object> { { "dsct_px", "9.90" }, { "item_subno", "6901234567892" } };
            var ticket = Tiger.Print.Converter.TicketDesignerHelper.GenerateTicketImage(master, details, values, 203, 10);
            using (ticket.Image)
            {
                // 40 x 30 mm at 203 dots to the inch.
                Assert.Equal(320, ticket.Image.Width);
                Assert.Equal(240, ticket.Image.Height);
                Assert.Equal(40f, ticket.PageWidthMM);
                // The hidden element leaves its band white.
                for (int y = 201; y < 238; y++)
                    for (int x = 0; x < 320; x += 4)
                        Assert.Equal(255, ticket.Image.GetPixel(x, y).R);

                ticket.CommandType = Tiger.Print.Converter.BuildCommandType.PrinterCommand;
                byte[] cmd = Tiger.Print.Converter.TicketDesignerHelper.BitmapConvertToPrintCommand(ticket, 128);
                // ESC @, GS v 0, 40 bytes a row, 240 rows, the rows, a line feed.
                Assert.Equal(new byte[] { 0x1B, 0x40, 0x1D, 0x76, 0x30, 0x00, 40, 0, 240, 0 }, cmd.Take(10).ToArray());
                Assert.Equal(10 + 40 * 240 + 1, cmd.Length);
                Assert.Contains(cmd.Skip(10).Take(40 * 240), b => b != 0);

                ticket.CommandType = Tiger.Print.Converter.BuildCommandType.DirectImage;
                byte[] png = Tiger.Print.Converter.TicketDesignerHelper.BitmapConvertToPrintCommand(ticket, 128);
                Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, png.Take(4).ToArray());
            }
            Assert.Null(Tiger.Print.Converter.TicketDesignerHelper.GenerateTicketImage(new Tiger.Print.Converter.TagMaster { tag_size = "" }, details, values, 203, 10));
        }
    }
}
