using Newtonsoft.Json.Linq;
using ObmeNia.Service;
using Xunit;

namespace Store.Tests
{
    public class Part003_ObmeNiaServiceTests
    {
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
    }
}
