namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class SheetDetail
    {
        public string item_no { get; set; }

        public string item_subno { get; set; }

        public string line_no { get; set; }

        public string memo { get; set; }

        public string other1 { get; set; }

        public string price { get; set; }

        public string real_qty { get; set; }

        public string sale_price { get; set; }

        public string sale_qty { get; set; }

        public string state { get; set; }

        public string stock2_qty { get; set; }

        public string sup_no { get; set; }

        public string valid_date { get; set; }
    }
}
