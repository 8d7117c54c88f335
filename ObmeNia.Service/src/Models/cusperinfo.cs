namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class cusperinfo
    {
        public string cusper { get; set; }
    }
}
