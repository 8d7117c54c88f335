namespace ObmeNia.Service.Tool
{
    /// <summary>
    /// One element of a price tag design (a row of the tag template): its kind (1-2, 7 text,
    /// 3 barcode, 4 QR code, 5 image, 6 line, 8 box), the data member or fixed text it shows,
    /// and where and how it is drawn.
    /// </summary>
    public class PriceEle
    {
        public int? ele_type { get; set; }

        public string display { get; set; }

        public string member { get; set; }

        public string text { get; set; }

        public string format { get; set; }

        public string folding { get; set; }

        public string barcode_format { get; set; }

        /// <summary>"x,y"</summary>
        public string position { get; set; }

        /// <summary>End point "x,y" of a line.</summary>
        public string position2 { get; set; }

        /// <summary>"widthXheight"</summary>
        public string size { get; set; }

        public int? x { get; set; }

        public int? y { get; set; }

        public int? width { get; set; }

        public int? height { get; set; }

        public int linewidth { get; set; }

        public string font { get; set; }

        public string founts { get; set; }

        public int? font_size { get; set; }

        public string font_bold { get; set; }

        public string font_border { get; set; }
    }
}
