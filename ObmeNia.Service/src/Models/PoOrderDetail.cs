namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class PoOrderDetail
    {
        public string sheet_no { get; set; }

        public decimal sub_amt { get; set; }
    }
}
