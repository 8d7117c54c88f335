namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// One payment line of a sale as the ZBL platform takes it (Saveflow.php): the sale, member,
    /// cashier and payment of the flow; dates are text as yyyyMMddHHmmss.
    /// </summary>
    public class W82ZBLPayBase
    {
        public string branchNo { get; set; }
        public string cardNo { get; set; }
        public string cardNumber { get; set; }
        public string vipName { get; set; }
        public string coinNo { get; set; }
        public decimal coinRate { get; set; }
        public int comNo { get; set; }
        public string counterNo { get; set; }
        public string counterName { get; set; }
        public int flowId { get; set; }
        public string flowNo { get; set; }
        public decimal integral { get; set; }
        public string operId { get; set; }
        public string operDate { get; set; }
        public string memo { get; set; }
        public string operName { get; set; }
        public string other1 { get; set; }
        public string other2 { get; set; }
        public string other3 { get; set; }
        public decimal payAmt { get; set; }
        public string payWay { get; set; }
        public decimal saleAmt { get; set; }
        public string saleMan { get; set; }
        public string saleManName { get; set; }
        public string saleWay { get; set; }
        public string shiftDate { get; set; }
        public int shopId { get; set; }
        public string shopName { get; set; }
        public string voucherNo { get; set; }
    }
}
