namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class BaEnum
    {
        public string text { get; set; }

        public string value { get; set; }
    }
}
