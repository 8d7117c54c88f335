namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// The values the platform order jobs (Hiboos, Ele, the approval post) carry on a line that
    /// the table has no column for. None is a DataMember or a column (AttributeInfo), so the
    /// contract and the generated SQL stay as they are.
    /// </summary>
    public partial class W82CoBigBuySheetDetail
    {
        public string bar_no { get; set; }
        public decimal org_price { get; set; }
        public decimal cost_price { get; set; }
        public decimal dis_amt { get; set; }
    }
}
