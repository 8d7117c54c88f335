namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// The names the service's wholesale sheet jobs sum the line amount by; neither is a column
    /// or a DataMember of its own.
    /// </summary>
    public partial struct W82CoSaleSheetDetail
    {
        /// <summary>金额 (sale_amt)</summary>
        public decimal stock_amt { get { return sale_amt; } set { sale_amt = value; } }
        /// <summary>金额 (sale_amt), tax included</summary>
        public decimal taxed_amount { get { return sale_amt; } set { sale_amt = value; } }
    }
}
