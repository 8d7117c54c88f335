namespace Tiger.Print.Converter
{
    /// <summary>
    /// One element of a label template (table ba_t_tag_setup_detail). ele_type: 1 fixed text,
    /// 2 a value named by member followed by text, 3 a barcode, 4 a QR code; x, y, width and
    /// height are millimetres; display "0" hides the element. Values are kept as the database's
    /// text.
    /// </summary>
    public class TagDetail
    {
        public string tag_name { get; set; }
        public string tag_ele { get; set; }
        public string text { get; set; }
        public string x { get; set; }
        public string y { get; set; }
        public string width { get; set; }
        public string height { get; set; }
        public string member { get; set; }
        public string display { get; set; }
        public string ele_type { get; set; }
        public string folding { get; set; }
        public string font_bold { get; set; }
        public string font_border { get; set; }
        public string font_size { get; set; }
        public string format { get; set; }
        public string founts { get; set; }
        public string other1 { get; set; }
        public string other2 { get; set; }
        public string other3 { get; set; }
        public string barcode_format { get; set; }
    }
}
