/*
 * Exercises the store middleware's business layer: address parsing and maintenance marking in the
 * pay server cache, the cloud pay transform query, the coupon plan reads, and GlobalHelper's
 * registration and version checks. The HTTP tests run a loopback server that answers only on the
 * exact path the code is expected to request, and returns an empty body otherwise, so a wrong URL
 * shows as a failed result. Private fields are set by reflection where a test needs its own URL.
 * The coupon reads run in a separate application domain, so they read a config file the test
 * writes first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Business.CloudPay;
using Ixdenex.MiddleWare.Business.TOBP;
using Xunit;

namespace Store.Tests
{
    /// <summary>
    /// xUnit runs the tests of one named collection one at a time, across every class that carries
    /// the same name.
    /// </summary>
    [Collection("GlobalHelper")]
    public class BusinessTests
    {
        /// <summary>
        /// Records each trace message and drops the title; UpdateMaintaince takes a tracer, but
        /// these tests never read Lines.
        /// </summary>
        private class Tracer : ICloudPayTracer
        {
            public readonly List<string> Lines = new List<string>();
            public void WriteTrace(string title, string msg) { Lines.Add(msg); }
        }

        [Fact]
        public void Pay_server_cache_reads_addresses_and_keeps_the_first_server_of_an_id()
        {
            var cache = new ServerDataCache();
            cache.AddServer(new PayServer { server_id = 1, server_code = "a", domain_address = "http://pay.local:8080" });
            cache.AddServer(new PayServer { server_id = 2, server_code = "b", domain_address = "https://pay2.local" });
            cache.AddServer(new PayServer { server_id = 3, server_code = "c", domain_address = "https://pay3.local:9443" });
            // A second server with id 1 is added without an exception, and TryGetServer(1) below
            // still returns the first one, server_code "a", so a duplicate id does not replace it.
            cache.AddServer(new PayServer { server_id = 1, server_code = "dup", domain_address = "http://other" });

            PayServer s1 = cache.TryGetServer(1);
            Assert.Equal("a", s1.server_code);
            Assert.Equal(("pay.local", 8080, true), (s1.Domain, s1.Port, s1.UseHttp));
            PayServer s2 = cache.TryGetServer(2);
            // With https and no port, the expected port is 8443 and UseHttp is still true; with
            // the explicit port 9443 below, UseHttp is false.
            Assert.Equal(("pay2.local", 8443, true), (s2.Domain, s2.Port, s2.UseHttp));
            PayServer s3 = cache.TryGetServer(3);
            Assert.Equal(("pay3.local", 9443, false), (s3.Domain, s3.Port, s3.UseHttp));
            // An unknown id gives null rather than an exception.
            Assert.Null(cache.TryGetServer(4));
        }

        [Fact]
        public void Maintenance_marks_servers_with_a_running_or_imminent_plan_and_clears_the_rest()
        {
            var cache = new ServerDataCache();
            for (int id = 1; id <= 4; id++)
                cache.AddServer(new PayServer { server_id = id, server_code = "s" + id, domain_address = "http://h" + id });
            DateTime now = DateTime.Now;
            // Plans are set relative to now: server 1 is inside its window, server 2 starts in 3
            // minutes, server 3 starts in 30 minutes, and server 4's plan ended half an hour ago.
            cache.AddPlan(new MaintaincePlan { server_id = 1, start_time = now.AddMinutes(-10), end_time = now.AddMinutes(10) });
            cache.AddPlan(new MaintaincePlan { server_id = 2, start_time = now.AddMinutes(3), end_time = now.AddMinutes(30) });
            cache.AddPlan(new MaintaincePlan { server_id = 3, start_time = now.AddMinutes(30), end_time = now.AddMinutes(60) });
            cache.AddPlan(new MaintaincePlan { server_id = 4, start_time = now.AddMinutes(-60), end_time = now.AddMinutes(-30) });
            // This plan is for id 9, which has no server; the count of 4 after five adds shows
            // that this plan is not counted.
            cache.AddPlan(new MaintaincePlan { server_id = 9, start_time = now.AddMinutes(-1), end_time = now.AddMinutes(1) });
            Assert.Equal(4, cache.PlanCount);
            // The flag is set beforehand so that the last assertion proves UpdateMaintaince clears
            // the flag of a server whose plan is over, not merely that it leaves the flag unset.
            cache.TryGetServer(4).MaintainceFlag = true;

            cache.UpdateMaintaince(new Tracer());

            Assert.True(cache.TryGetServer(1).MaintainceFlag);
            // A plan starting 3 minutes ahead already marks its server and one starting 30 minutes
            // ahead does not, so the lead time lies between those two values.
            Assert.True(cache.TryGetServer(2).MaintainceFlag);
            Assert.False(cache.TryGetServer(3).MaintainceFlag);
            Assert.False(cache.TryGetServer(4).MaintainceFlag);
        }

        // The cloud pay screen's transform query (QueryTransformTrans) asks the state page of the pay
        // site, whose data endpoint is a full path: the page is joined onto the site, not the endpoint.
        [Fact]
        public void Transform_query_asks_the_state_page_on_the_pay_site()
        {
            using (var server = new LoopbackHttpServer((req, body, resp) => System.Text.Encoding.UTF8.GetBytes(
                req.Url.PathAndQuery == "/index.php/api/pay/set/cus_set_state?req_transactionid=T1" ? "{\"succed\":true}" : "")))
            {
                var utility = new CloudPayTransformUtility(Tiger.Utility.Product.ProductType.SelbeTix, 0, TestSupport.NoSqlServer);
                var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                // The reflection turns off the test environment and points the pay data endpoint
                // at the loopback server; the state page is expected at the site root plus
                // index.php/api/pay/set/cus_set_state, not below the endpoint's own path.
                typeof(CloudPayTransformUtility).GetField("isTestEnvironment", flags).SetValue(utility, false);
                typeof(CloudPayTransformUtility).GetField("paydataSiteUrl", flags).SetValue(utility, server.Url + "index.php/api/pay/frist/data_query_pay");
                // Only the exact state page with req_transactionid=T1 answers succed true; any
                // other request gets an empty body and the assertion fails.
                Assert.True(utility.QueryTransformTrans("T1").succed);
            }
        }

        /// <summary>
        /// Deriving from MarshalByRefObject lets TestSupport.InDomain call Read across the domain
        /// boundary, in a domain whose config supplies APIConnectionBaseString.
        /// </summary>
        public class CouponPlansRunner : MarshalByRefObject
        {
            /// <summary>The coupon plan screen's two reads: the plan list, then the plans of some codes.</summary>
            public string[] Read()
            {
                var plans = new CouponPlansUtility(TOBPCouponType.Douyin);
                var all = plans.GetAllItemPlans("S1", "shop1");
                var some = plans.GetItemPlans("S1", "shop1", new[] { "P1" });
                // Fields are joined with bars. The null-conditional reads turn missing data into
                // an empty field instead of a throw, and Single fails unless exactly one plan came
                // back. An empty Message leaves a trailing bar, as in True|HQ1|1|.
                return new[] { all.Succed + "|" + all.Data?.headquarter_serial_no + "|" + all.Data?.plans?.Count + "|" + all.Message,
                    some.Succed + "|" + some.Data?.Single().code + "|" + some.Message };
            }
        }

        // The coupon plan screen (CouponItemPlansManager) lists the plans with the headquarters'
        // serial, then reads the marked plans by code: each call reads its own endpoint's reply.
        [Fact]
        public void Coupon_plan_list_and_plans_by_code_each_read_their_own_endpoint()
        {
            string dir = TestSupport.TempDir("couponplans_");
            using (var server = new LoopbackHttpServer((req, body, resp) => System.Text.Encoding.UTF8.GetBytes(
                req.Url.AbsolutePath == "/api/DouyinCouponPlans/GetAllItemPlans" ? "{\"Succed\":true,\"Data\":{\"headquarter_serial_no\":\"HQ1\",\"plans\":[{\"code\":\"P1\"}]}}"
                : req.Url.AbsolutePath == "/api/DouyinCouponPlans/GetItemPlans" ? "{\"Succed\":true,\"Data\":[{\"code\":\"P1\"}]}" : "")))
            {
                try
                {
                    string config = Path.Combine(dir, "plans.config");
                    // The base string ends in api/, so both reads are expected under
                    // api/DouyinCouponPlans/ on the loopback server, each at its own action name.
                    File.WriteAllText(config, "<configuration><appSettings><add key=\"APIConnectionBaseString\" value=\"" + server.Url + "api/\" /></appSettings></configuration>");
                    string[] seen = TestSupport.InDomain(config, (CouponPlansRunner r) => r.Read());
                    Assert.Equal(new[] { "True|HQ1|1|", "True|P1|" }, seen);
                }
                finally
                {
                    // The recursive delete sits in finally, so the temporary folder goes even when
                    // an assertion fails.
                    Directory.Delete(dir, true);
                }
            }
        }

        // The registration form (FrmRegister) shows the message of a refused check.
        [Fact]
        public void Registration_check_refuses_a_bad_serial_or_register_number()
        {
            bool state = true;
            var msg = new Message();
            // No SQL Server and no pay-system setting here: the helper is still built, with
            // state false and the reason in the message.
            var helper = new GlobalHelper("Store.Tests", ref state, ref msg);
            Assert.False(state);
            Assert.Contains("支付系统配置无效", msg.ToString());

            var check = new Message();
            // A 14-character serial is refused with the format message.
            Assert.False(helper.CheckSerailRegister("A1234567890123", "12345678901234567890", ref check));
            Assert.Contains("序列号格式错误", check.ToString());

            check = new Message();
            // This serial gets past the format check, so the refusal is the register-number
            // message instead.
            Assert.False(helper.CheckSerailRegister("A12345678901-0A12", "12345678901234567890", ref check));
            Assert.Contains("注册码错误", check.ToString());
        }

        // The middleware's version (APP_Version, the database connection's application name) is
        // The business library's own file version, split as main.minor.line(5 digits).build.
        [Fact]
        public void Version_is_read_from_the_file_version()
        {
            bool state = true;
            var msg = new Message();
            var helper = new GlobalHelper("Store.Tests", ref state, ref msg);
            Assert.Equal("V1.0 Build 00000.0", helper.GetVersionInfo());
        }
    }
}
