namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class BaSup
    {
        public string is_back { get; set; }

        public string sup_pym { get; set; }
    }
}
