using Ixdenex.MiddleWare.Business.CloudPay;
using Ixdenex.MiddleWare.Business.TOBP;
using Ixdenex.TOBPService.Client.Abstracts.Models;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Store.Tests
{
    // The window (011) fills 007's cloud pay requests and 036's JingDong options under its own
    // names; what goes on the wire and into the saved options must keep the names the service
    // and the platform read.
    public class Part007_WindowCallersTests
    {
        // The test pay page's store, terminal, cashier and code land in the request's own fields,
        // and a request the service sends without the page's values carries no key of the page's.
        [Fact]
        public void Test_page_request_goes_out_under_the_request_fields_and_service_requests_are_unchanged()
        {
            var page = new PayRequest { tenantId = "T1", branch_serialno = "S1", pos_no = "P1", cashier = "C1", barcode = "B1", deviceNo = "D1", IsCloudPay = true, payimg = "" };
            JObject json = JObject.Parse(Newtonsoft.Json.JsonConvert.SerializeObject(page));

            Assert.Equal("T1", (string)json["tenant_id"]);
            Assert.Equal("S1", (string)json["branch_serial_no"]);
            Assert.Equal("P1", (string)json["terminal_id"]);
            Assert.Equal("C1", (string)json["cashier_no"]);
            Assert.Equal("B1", (string)json["user_barcode"]);
            Assert.True((bool)json["IsCloudPay"]);
            Assert.Null(json["tenantId"]);
            Assert.Null(json["barcode"]);

            JObject service = JObject.Parse(Newtonsoft.Json.JsonConvert.SerializeObject(new RefundRequest { tenant_id = "T1", refund_amount = 1m }));
            Assert.Null(service["deviceNo"]);
            Assert.Null(service["IsCloudPay"]);
            Assert.Null(service["refund_sheet_amount"]);
        }

        // The JingDong screen saves its options through the TOBP serializer: the text keeps the
        // stored names only, and reading it back gives the screen's values.
        [Fact]
        public void JingDong_options_set_by_the_screen_are_saved_under_the_stored_names()
        {
            var serializer = new TOBPJsonSerializer();
            var options = new JingDongClientOptions { MatchUpc = true, SyncItemsStock = false, InitStock = "5", FeeReturnOnlyWriteOffItem = "I01" };
            string text = serializer.SerializeObject(options);
            JObject json = JObject.Parse(text);

            Assert.True((bool)json["AutoMapByUpc"]);
            Assert.Equal("5", (string)json["StockCountForJointVentureItems"]);
            Assert.Null(json["MatchUpc"]);
            Assert.Null(json["InitStock"]);

            JingDongClientOptions back = serializer.DeserializeObject<JingDongClientOptions>(text);
            Assert.True(back.MatchUpc);
            Assert.False(back.SyncItemsStock);
            Assert.Equal("I01", back.FeeReturnOnlyWriteOffItem);
        }
    }
}
