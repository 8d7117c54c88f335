namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class PoOrder
    {
        public PoOrderDetail[] Items { get; set; }

        public string sheet_no { get; set; }

        public decimal total_amt { get; set; }
    }
}
