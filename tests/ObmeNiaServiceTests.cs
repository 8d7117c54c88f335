using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ObmeNia.Service;
using Xunit;

namespace Store.Tests
{
    public class ObmeNiaServiceTests
    {
        [Fact]
        public void Prices_on_tags_and_scale_codes_come_out_as_given()
        {
            // A price tag's decimal pattern of two places cuts 12.349 to 12.34.
            Assert.Equal("12.34", ObmeNia.Service.Tool.PriceTag2Image.FormatWithoutRounding(12.349m, 2));

            // An 18-digit scale code of the TYPE18_C layout: unit price 12.50, weight 1.500 kg.
            var decode = typeof(ObmeNia.Service.Request.select_zkm_request).GetMethod("GetFreshItemPrice",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            var setting = new ObmeNia.Service.Request.PosPluFreshInfo { PosPluFreshNO = "21", PosPluFreshAMT = 2, PosPluFreshType = "TYPE13_A", PosPluFreshType18 = "TYPE18_C" };
            object[] args = { setting, "210000101250015000", "1", true, 0m, 0m, 0m, 0m, false, false };
            decode.Invoke(null, args);
            Assert.Equal(1.5m, (decimal)args[5]);
            Assert.Equal(18.75m, (decimal)args[7]);
        }

        // The store database the middleware hands to the REST service: SQL Server on this
        // machine, which is not running here (port 1 refuses at once).
        private const string Unreachable = "Data Source=127.0.0.1,1;Initial Catalog=store;User ID=sa;Password=none;Connect Timeout=3";

        [Fact]
        public void Request_is_dispatched_by_name_as_the_middleware_calls_it()
        {
            var service = new ClientService(Unreachable, true);

            // Device registration asks no database in middleware mode: no licences are loaded,
            // so the answer is "init_none".
            var answer = JObject.Parse(service.Execute("sign_register_request", "{\"serial_no\":\"S1\",\"direction\":\"0\"}"));
            Assert.False((bool)answer["Result"]);
            Assert.Equal("init_none", (string)answer["ErrKey"]);

            // A name that is no request class is refused by text.
            string unknown = service.Execute("no_such_request", "{}");
            Assert.Contains("[no_such_request]", unknown);
        }

        [Fact]
        public void Unreachable_database_gives_a_failed_result()
        {
            var service = new ClientService(Unreachable, true);

            var answer = JObject.Parse(service.Execute("ba_brand_request", "{\"page\":1,\"pageSize\":10}"));

            // The channel's first schema check cannot reach SQL Server; the request answers with
            // the failure instead of throwing.
            Assert.False((bool)answer["Result"]);
            string message = (string)answer["ErrMessage"];
            Assert.False(string.IsNullOrEmpty(message));
            Assert.DoesNotContain("NullReferenceException", message);
        }

        [Fact]
        public void Page_totals_round_up_and_clamp_the_page()
        {
            var total = ObmeNia.Service.Utility.Utility.GetTotal(9, 10, 21);
            Assert.Equal(3, total.TotalPage);
            Assert.Equal(3, total.Page);
            Assert.Equal(21, total.TotalCount);

            Assert.Equal(1, ObmeNia.Service.Utility.Utility.GetTotal(0, 10, 0).Page);
        }

        [Fact]
        public void Count_sql_is_built_only_for_paged_queries()
        {
            string sql = ObmeNia.Service.Utility.Utility.GetCountSql("FROM ba_brand", "brand_no = '1'", "", 10);
            Assert.Contains("SELECT COUNT(1) AS cnt FROM ba_brand WHERE brand_no = '1'", sql);
            Assert.Equal("", ObmeNia.Service.Utility.Utility.GetCountSql("FROM ba_brand", "", "", 0));
        }

        // Printer image commands: the pixels of a picture must reach the printer, and an ESC
        // picture must end with the printer's reset bytes.
        [Fact]
        public void Cpcl_image_packs_dark_pixels_into_its_bytes()
        {
            using (var bitmap = new System.Drawing.Bitmap(8, 1))
            {
                for (int x = 0; x < 8; x++)
                {
                    bitmap.SetPixel(x, 0, x == 0 || x == 7 ? System.Drawing.Color.Black : System.Drawing.Color.White);
                }

                byte[] command = new ObmeNia.Service.Request.CpclBuilder().imageCG(bitmap, 0, 0).build();

                const string header = "CG 1 1 0 0 ";
                Assert.Equal(header, System.Text.Encoding.ASCII.GetString(command, 0, header.Length));
                // The leftmost pixel is the highest bit: black, six white, black gives 0x81.
                Assert.Equal(0x81, command[header.Length]);
            }
        }

        [Fact]
        public void Esc_image_ends_with_the_reset_bytes()
        {
            using (var bitmap = new System.Drawing.Bitmap(8, 1))
            {
                var command = new ObmeNia.Service.Request.print_image_request().ESCPrintPic(bitmap);

                byte[] data = System.Convert.FromBase64String(command.base64.Replace("a1a", "/"));
                Assert.Equal(new byte[] { 0x1b, 0x40 }, new[] { data[data.Length - 2], data[data.Length - 1] });
            }
        }

        // A request run on a SQL Server stand-in as ClientService runs it once the channel is checked
        // (through ClientService the check's scripts, not in this source, stop it first); what the
        // stand-in received.
        private static string Statements(string request, string json)
        {
            string answer;
            return Statements(request, json, out answer);
        }

        private static string Statements(string request, string json, out string answer)
        {
            var log = new System.IO.StringWriter();
            using (var sql = new SqlServer.TdsServer(0, System.IO.TextWriter.Synchronized(log)))
            {
                sql.Start();
                ObmeNia.Service.Utility.ConnectionSetting.IsMiddleWare = false;
                object run = JsonConvert.DeserializeObject(json, typeof(ClientService).Assembly.GetType("ObmeNia.Service.Request." + request));
                typeof(ObmeNia.Service.Request.base_request).GetField("_helper", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(run, Ixdenex.DataAccessEx.DbHelper.GetHelper("Data Source=127.0.0.1," + sql.Port + ";User ID=sa;Password=x"));
                answer = ((ObmeNia.Service.InterFace.IRequest)run).Execute();
            }
            return log.ToString();
        }

        [Fact]
        public void Work_sheet_list_and_sheet_import_send_sql_the_database_can_run()
        {
            // Page 2 of a branch's work sheets: its filter, the key that skips page 1 and the sort each in their place.
            Assert.Contains("select top 20 * from VWhApplyMaster where (1=1 and branch_no='01') and sheet_no not in (select top 20 sheet_no from VWhApplyMaster where 1=1 and branch_no='01' order by dept_no asc) order by dept_no asc",
                Statements("wh_apply_master_request", "{\"page\":2,\"branch_no\":\"01\",\"flow_ids\":\"\"}"));

            // The staged rows of an imported sheet are finished by the import procedure, called as its text reads.
            Assert.Matches(@"(?m) exec pr_app_mrp_import_data @guid, @sheet_no, @sheet_type, @sale_man,@approve_flag,@oper_id\r?$",
                Statements("import_data_request", "{\"sheetdata\":\"{\\\"Details\\\":[{\\\"item_no\\\":\\\"I1\\\"}]}\"}"));
        }

        [Fact]
        public void Item_delete_batch_without_a_result_row_succeeds()
        {
            string answer;
            Assert.Contains("delete from ba_item where item_no = 'I1'",
                Statements("ba_item_create_request", "{\"itemobj\":\"{\\\"state\\\":\\\"D\\\",\\\"item_no\\\":\\\"I1\\\"}\"}", out answer));
            Assert.True((bool)JObject.Parse(answer)["Result"], answer);
        }

        [Fact]
        public void Item_the_allowed_class_query_does_not_find_is_not_valid()
        {
            string answer;
            Statements("q_item_validate_request", "{\"aciton\":\"FMT_PUR\",\"item_no\":\"I1\"}", out answer);
            Assert.False((bool)JObject.Parse(answer)["Result"], answer);
        }

        [Fact]
        public void Item_selection_filters_on_the_class_code()
        {
            Assert.Contains("left(n.class_no,2)='01'", Statements("select_item_request", "{\"class_no\":\"01\",\"branch_no\":\"B1\"}"));
        }

        [Fact]
        public void Deleted_sheet_records_the_cancelling_operator()
        {
            string sql = Statements("wh_in_delete_request", "{\"sheet_no\":\"S1\",\"oper_id\":\"1001\"}")
                + Statements("wh_apply_delete_request", "{\"sheet_no\":\"S1\",\"oper_id\":\"1001\"}");
            Assert.DoesNotContain("cancel_id='S1'", sql);
            Assert.Contains("update wh_in set cancel_flag=1 ,cancel_id=@cancel_id,", sql);
            Assert.Contains("update wh_apply set cancel_flag=1,cancel_date=getdate(),cancel_id=@cancel_id ", sql);
        }
    }
}
