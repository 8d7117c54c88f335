namespace ObmeNia.Service.Models
{
    /// <summary>
    /// Row of the store database as the requests read and write it (columns by name).
    /// </summary>
    public class app_func_list
    {
        public int func_cls { get; set; }

        public string func_href { get; set; }

        public string func_id { get; set; }

        public string func_name { get; set; }

        public string func_parm { get; set; }

        public string func_version { get; set; }

        public string other1 { get; set; }

        public string other2 { get; set; }

        public string other3 { get; set; }

        public int sort_no { get; set; }
    }
}
