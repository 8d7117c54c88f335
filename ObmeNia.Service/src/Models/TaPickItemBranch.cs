namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class TaPickItemBranch
    {
        public string branch_no { get; set; }

        public string item_no { get; set; }

        public string sheet_no { get; set; }
    }
}
