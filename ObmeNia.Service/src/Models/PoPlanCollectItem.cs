namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class PoPlanCollectItem
    {
        public string class_no { get; set; }
    }
}
