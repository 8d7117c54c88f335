namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class PosDetails
    {
        public string flow_no { get; set; }

        public string sale_man { get; set; }

        public decimal sale_amt { get; set; }

        public decimal order_qty { get; set; }
    }
}
