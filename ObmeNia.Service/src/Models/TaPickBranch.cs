namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class TaPickBranch
    {
        public string Branch_no { get; set; }

        public TaPickItemBranch[] ItemBranch { get; set; }
    }
}
