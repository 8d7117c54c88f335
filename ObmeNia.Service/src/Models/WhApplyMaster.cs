namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class WhApplyMaster
    {
        public string sheet_no { get; set; }

        public decimal total_qty { get; set; }

        public WhApplyDetail[] Detail { get; set; }
    }
}
