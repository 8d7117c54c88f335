namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class PosBatchSaleDetail
    {
        public string sheet_no { get; set; }

        public decimal sale_amt { get; set; }

        public decimal sale_qty { get; set; }

        public decimal? real_price { get; set; }

        public decimal sale_price { get; set; }
    }
}
