namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class WhApplyBranch
    {
        public string approve_date { get; set; }

        public string item_no { get; set; }
    }
}
