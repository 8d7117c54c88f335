namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class TaPickItem
    {
        public TaPickItemBranch[] ItemBranch { get; set; }

        public int frist_pick { get; set; }

        public string item_no { get; set; }

        public decimal load_qty { get; set; }

        public decimal need_qty { get; set; }

        public decimal pick_qty { get; set; }

        public string sheet_no { get; set; }

        public decimal speed_prog { get; set; }
    }
}
