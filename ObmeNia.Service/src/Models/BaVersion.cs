namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class BaVersion
    {
        public string app_type { get; set; }

        public string state { get; set; }
    }
}
