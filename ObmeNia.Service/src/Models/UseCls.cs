namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class UseCls
    {
        public string Clss { get; set; }

        public string oper_id { get; set; }

        public string serial_no { get; set; }
    }
}
