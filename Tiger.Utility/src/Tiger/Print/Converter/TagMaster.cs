namespace Tiger.Print.Converter
{
    /// <summary>
    /// A label template's head (table ba_t_tag_setup_master): tag_size is the label's width and
    /// height in millimetres, as "40*30"; print_rotate turns the finished label by 90, 180 or 270
    /// degrees. Values are kept as the database's text.
    /// </summary>
    public class TagMaster
    {
        public string tag_name { get; set; }
        public string tag_size { get; set; }
        public string row_spacing { get; set; }
        public string tag_frame { get; set; }
        public string print_rotate { get; set; }
    }
}
