namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class WhApplyItem
    {
        public string item_no { get; set; }

        public string approve_date { get; set; }

        public decimal already_purch_qty { get; set; }

        public decimal wait_purch_qty { get; set; }

        public WhApplyBranch[] ApplyBranch { get; set; }
    }
}
