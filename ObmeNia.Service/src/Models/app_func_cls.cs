namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class app_func_cls
    {
        public int func_cls_id { get; set; }

        public string func_cls_name { get; set; }

        public int sort_no { get; set; }
    }
}
