// Stand-in for the Alipay SDK model classes (Aop.Api.Domain) that the middleware service and its
// window use.
namespace Aop.Api.Domain
{
    /// <summary>One funding channel of a payment (fund_bill_list item).</summary>
    public class TradeFundBill
    {
        public string FundChannel { get; set; }
        public string Amount { get; set; }
        public string RealAmount { get; set; }
    }

    /// <summary>One shop application order (biz_order_infos item).</summary>
    public class BizOrderQueryResponse
    {
        public string BizId { get; set; }
        public string Status { get; set; }
        public string ResultDesc { get; set; }
        // The order's shop details as the window's application query lists them
        // (AlipayHelper.QueryInformation).
        public string province_code { get; set; }
        public string city_code { get; set; }
        public string district_code { get; set; }
        public string cert_number { get; set; }
        // Status under the name the application query reads and rewrites; not a second JSON
        // member, since both names read the reply's one "status" field.
        [Newtonsoft.Json.JsonIgnore]
        public string status { get { return Status; } set { Status = value; } }
    }

    /// <summary>A voucher used in a payment (voucher_detail_list item).</summary>
    public class VoucherDetail
    {
    }
}
