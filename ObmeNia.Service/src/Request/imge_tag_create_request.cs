/*
 * Builds price-tag images for one item lookup and returns them as JSON. Execute fills in default
 * template names, then RealizeforTagname loads a tag layout from the binlimit table. That layout
 * sets the size, rotation, barcode flag and element list on this request. Realize then queries the
 * item and any active special price, computes a pre-VAT price per row, and draws each row with
 * PriceTag2Image. Each image is saved to disk under the request's serial_no and returned either as
 * Base64 text or as a Bitmap. Realize relies on Elss, width, height and page_width already being
 * set, which RealizeforTagname does before calling it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using Globals.Result;
using ObmeNia.Service.InterFace;
using Globals;
using System.IO;
using System.Reflection;
using ZXing;
using ZXing.QrCode;
using ZXing.Common;
using ZXing.PDF417;
using System.Web;
using ObmeNia.Service.Utility;
using System.Data;  
using System.Data.SqlClient;
using System.Globalization;
using System.Drawing;
using Tiger.Print.Converter;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ObmeNia.Service.Tool;

namespace ObmeNia.Service.Request
{
    public class imge_tag_create_request:base_request,IRequest
    {

        /// <summary>
        /// JSON list of PriceEle used by Realize only when Elss is still empty; RealizeforTagname
        /// always fills Elss first, so content is ignored on that path.
        /// </summary>
        public string content
        {
            get;
            set;
        }

        public string item_no
        {
            get;
            set;
        }

        public string barcode
        {
            get; set;
        }

        public string branch_no
        {
            get;
            set;
        }

        public int width
        {
            get;
            set;
        }

        public int height
        {
            get;
            set;
        }

        public int print_rotate
        {
            get; set;
        }

        public string tag_name
        {
            get;
            set;
        }

        /// <summary>
        /// Compared with DefaultReport.defreport.Template and with "58X" in getSize. It is also
        /// appended to the template name to form the lookup code in RealizeforTagname.
        /// </summary>
        public string page_width
        {
            get;
            set;
        }

        public string printer_mode
        {
            get;set;
        }

        /// <summary>
        /// Layout elements passed to PriceTag2Image. RealizeforTagname replaces this list with the
        /// template's rows from the second result set.
        /// </summary>
        public List<PriceEle> Elss;

        public bool mw_barcode
        {
            get; set;
        }

        /// <summary>
        /// Returns a JSON TigerResult and never throws; any exception is serialized as a failed
        /// result carrying the message and ErrKey.
        /// </summary>
        public string Execute()
        {
            string result;
            try
            {
                List<tmp_item_price_tag> r = null;
                if (string.IsNullOrEmpty(tag_name))
                {
                    tag_name = DefaultReport.defreport.Template;
                }
                if (string.IsNullOrEmpty(page_width))
                {
                    page_width = DefaultReport.defreport.Template;
                }
                // A null result means the template query found no matching rows, which produces
                // the failure message below.
                r = RealizeforTagname(true);
                if (r != null)
                {
                    TigerResult<List<tmp_item_price_tag>> o = new TigerResult<List<tmp_item_price_tag>>(r);
                    // Total counts one entry per rendered tag.
                    o.Total = new Total(r.Count, 1, 1);
                    result = JsonConvert.SerializeObject(o);
                }
                else
                {
                    result = JsonConvert.SerializeObject(new TigerResult<string>(false, "找不到价签模板"));
                }
            }
            catch (Exception e)
            {
                TigerResult<string> r = new TigerResult<string>(false, e.Message);
                r.ErrKey = Environment.StackTrace;
                result = JsonConvert.SerializeObject(r);
                
            }
            return result;
        }

        /// <summary>
        /// The error below is thrown when the item query fails or returns no rows. With getimg64
        /// true each tag carries Base64 text in img64; otherwise it carries the Bitmap in img.
        /// </summary>
        public List<tmp_item_price_tag> Realize(bool getimg64, int width_, int height_,int page_width_)
        {
            if (string.IsNullOrEmpty(printer_mode))
            {
                printer_mode = TigerConfigurationManager.AppSettings["printer_mode"];
            }
            if (Elss == null || Elss.Count == 0)
            {
                Elss = JsonConvert.DeserializeObject<List<PriceEle>>(content);
            }
            List<tmp_item_price_tag> itemlist = new List<tmp_item_price_tag>();
            PriceTag2Image pti = new PriceTag2Image
            {
                elss=this.Elss,
                print_rotate = this.print_rotate,
                mw_barcode = this.mw_barcode,
            };

            // Item lookup filtered by item_no, barcode text and branch. Its rows must contain
            // item_no, item_name, prc and vatrate columns, which are read below.
            q_item_request req_item = new q_item_request
            {
                accurate = "1",
                item_no = item_no,
                search = barcode,
                branch_no=branch_no,
                serial_no = serial_no,
                oper_id = oper_id,
                uuid = uuid
            };
            req_item.SetDbHelper();
            TigerResult<DataTable> res_item = req_item.Realize<DataTable>("1");

            // Special-price rows for the same item and branch. They are later filtered in memory
            // by item_no and the current date.
            q_pm_spec_price_request req_pmspec = new q_pm_spec_price_request
            {
                item_no = item_no,
                barcode = barcode,
                branch_no = branch_no,
                serial_no = serial_no,
                oper_id = oper_id,
                uuid = uuid
            };
            req_pmspec.SetDbHelper();
            TigerResult<DataTable> res_pmspec = req_pmspec.Realize();

            pti.SourceData = new Dictionary<string, DataRow>();
            if (res_item.Result && res_item.Data.Rows.Count>0)
            {
                // The first pass fills this added orgprc column on every row before any image is
                // drawn, so the renderer can read it from the "item" row.
                res_item.Data.Columns.Add("orgprc", typeof(decimal));
                foreach (DataRow dr in res_item.Data.Rows)
                {
                    pti.SourceData.Clear();
                    pti.SourceData.Add("item", dr);
                    decimal iprc = 0;
                    if (res_pmspec.Result)
                    {
                        string item_no = dr["item_no"].ToString();
                        // DataTable.Select needs date literals in #MM/dd/yyyy# form, hence the
                        // invariant culture. Only the first active special-price row is used.
                        DataRow[] drs = res_pmspec.Data.Select(string.Format(CultureInfo.InvariantCulture, "item_no='{0}' and start_date<=#{1:MM/dd/yyyy HH:mm:ss}# and end_date>=#{1:MM/dd/yyyy HH:mm:ss}# ", item_no, DateTime.Now));
                        if (drs.Count() > 0 && decimal.TryParse(drs[0]["prc"].ToString(), out iprc))
                        {
                            pti.SourceData.Add("pmspec", drs[0]);
                        }

                    }
                    decimal orgprc = 0;
                    decimal vatrate = 0;
                    decimal prc = 0;
                    decimal.TryParse(dr["prc"].ToString(), out prc);
                    // The special price replaces the regular one only if it is positive and lower.
                    // iprc stays 0 when no special row matched, so prc is left unchanged.
                    if (prc> iprc && iprc>0)
                    {
                        prc = iprc;
                    }


                    string itemvatrate = dr["vatrate"].ToString();
                    if (!string.IsNullOrEmpty(itemvatrate) && decimal.TryParse(itemvatrate, out vatrate))
                    {
                        // orgprc is the price without VAT, rounded to 2 places. For example, prc
                        // 11.30 with vatrate 0.13 gives 11.30 / 1.13 = 10.00, and a special price
                        // of 9.00 gives 7.96.
                        orgprc = Decimal.Round(prc / (1 + vatrate), 2);
                    }

                    // A missing or unparsable rate leaves orgprc at 0, so the VAT-inclusive price
                    // is used instead.
                    if (orgprc <= 0) orgprc = prc;

                    dr["orgprc"] = orgprc;
                }


                // The second pass rebuilds SourceData per row, because the renderer reads only the
                // rows currently in that dictionary.
                foreach (DataRow dr in res_item.Data.Rows)
                {
                    pti.SourceData.Clear();
                    pti.SourceData.Add("item", dr);
                    if (res_pmspec.Result)
                    {
                        string item_no = dr["item_no"].ToString();
                        DataRow[] drs = res_pmspec.Data.Select(string.Format(CultureInfo.InvariantCulture, "item_no='{0}' and start_date<=#{1:MM/dd/yyyy HH:mm:ss}# and end_date>=#{1:MM/dd/yyyy HH:mm:ss}# ", item_no, DateTime.Now));
                        if (drs.Count() > 0)
                        {
                            pti.SourceData.Add("pmspec", drs[0]);
                        }
                    }



                    // getSize sets the output pixel size and the scale factor from template units
                    // to pixels for the renderer.
                    Size start = getSize(out double r);
                    pti.rate = r;
                    pti.price_tag_size = new Size(start.Width, start.Height);
                    Bitmap img = pti.ToImage();


                    bool iqz = true;
                    img = Utility.Utility.ZoomImage(img, start.Height, start.Width, iqz);

                    tmp_item_price_tag itempt = new tmp_item_price_tag
                    {
                        item_no = dr["item_no"].ToString(),
                        item_name = dr["item_name"].ToString(),
                        page_width = page_width_
                    };
                    itempt.img_name = SaveImg(img);
                    if (getimg64)
                    {
                        itempt.img64 = TigerConver.ImageToBase64String(img);
                    }
                    else
                    {
                        itempt.img = img;
                    }
                    itemlist.Add(itempt);
                }
            }
            else
            {
                throw new Exception("找不到商品");
            }
            return itemlist;
        }

        /// <summary>
        /// Returns null when either result set is empty. Otherwise it overwrites tag_name,
        /// mw_barcode, width, height, print_rotate and Elss, then renders the tags through Realize.
        /// </summary>
        public List<tmp_item_price_tag> RealizeforTagname(bool getimg64)
        {
            string sqlquery = @"


select * from binlimit where  code=@code and serialid=@tag_name

select * from Binlimit where code=@tag_name and ele_type>0
";

            string code;
            // For the default template, the page width is added to the lookup code, so one default
            // name can map to a separate layout per paper width.
            if (tag_name == DefaultReport.defreport.Template)
            {
                code = tag_name + page_width;
            }
            else
            {
                code = tag_name;
            }
            IDbDataParameter[] pars = new IDbDataParameter[]
            {
                new SqlParameter("@code", code ?? string.Empty),
                new SqlParameter("@tag_name", tag_name ?? string.Empty)
            };

            TigerResult<DataSet> rt = DataService.ExecuteDataSet(dbHelper, sqlquery, pars);
            if (rt.Result && rt.Data.Tables.Count>=2 && rt.Data.Tables[0].Rows.Count>0 && rt.Data.Tables[1].Rows.Count>0)
            {
                this.tag_name = rt.Data.Tables[0].Rows[0]["member"].ToString();
                // extra is a ';'-separated list in lower case. A segment containing "mw" sets
                // mw_barcode to whether its value after '=' is "1", and a later segment overrides
                // an earlier one.
                string extra = rt.Data.Tables[0].Rows[0]["extra"].ToString().ToLower();
                string[] exts = extra.Split(new char[] { ';' });
                foreach (string ext in exts)
                {
                    if (ext.Contains("mw"))
                    {
                        this.mw_barcode =ext.Split(new char[] { '=' })[1].Trim() == "1";
                    }
                }
                string element = rt.Data.Tables[0].Rows[0]["element"].ToString();
                // element has the form "<width>X<height>". For example, "400X300" gives width
                // 400*37/100+3 = 151, height 300*37/100+3 = 114, a size map of 40 by 30 and
                // page_width_ 40, all by integer division.
                string[] sizes = element.Split(new char[] { 'X' });
                this.width = Convert.ToInt32(sizes[0]) * 37 / 100 + 3;
                this.height = Convert.ToInt32(sizes[1]) * 37 / 100 + 3;
                this.print_rotate = Convert.ToInt32(rt.Data.Tables[0].Rows[0]["flag1"].ToString());


                // Records the template's size under this serial_no and the resolved tag_name.
                PrintTemplateSizeMap.AddOrUpdate(this.serial_no, this.tag_name, new SizeMap { Height = Convert.ToInt32(sizes[1]) / 10, Width = Convert.ToInt32(sizes[0]) / 10 });


                // Deleted rows drop out of later Select calls, so this loop runs until only rows
                // whose code equals the resolved tag_name are left. AcceptChanges then removes
                // them from the table so they are not serialized.
                while (rt.Data.Tables[1].Select("code<>N'" + this.tag_name + "'").Count() > 0)
                {
                    rt.Data.Tables[1].Select("code<>N'" + this.tag_name + "'")[0].Delete();
                }
                rt.Data.Tables[1].AcceptChanges();
                // The JSON round trip maps the DataTable columns onto PriceEle properties by name.
                string str = JsonConvert.SerializeObject(rt.Data.Tables[1]);

                this.Elss = JsonConvert.DeserializeObject<List<PriceEle>>(str);

                foreach (PriceEle ele in this.Elss)
                {
                    if (ele.ele_type!=null && ele.ele_type != 0)
                    {
                        EleHandle(ele);
                    }
                }

                return Realize(getimg64, width, height,Convert.ToInt32(sizes[0])/10);
            }
            return null;
        }



        /// <summary>
        /// Rewrites one element in place into the string fields the renderer reads. Type 2, 3 or 4
        /// elements bound to a member lose their static text. Type 6 is drawn as a line whose
        /// thickness is the element height and whose end point is width units to the right.
        /// </summary>
        PriceEle EleHandle(PriceEle ele)
        {
            if (!string.IsNullOrEmpty(ele.member))
            {
                if (ele.ele_type == 2 || ele.ele_type == 3 || ele.ele_type == 4)
                {
                    ele.text = "";
                }
            }

            ele.size = string.Format("{0}X{1}", ele.width, ele.height);
            ele.position = string.Format("{0},{1}", ele.x, ele.y);

            // Negative font sizes are stored as their absolute value.
            if (ele.font_size.HasValue && ele.font_size < 0)
            {
                ele.font_size = -ele.font_size;
            }

            if (ele.ele_type == 6)
            {
                ele.linewidth = ele.height.Value;
                ele.position2 = string.Format("{0},{1}", ele.x + ele.width, ele.y);
            }

            if (!string.IsNullOrEmpty(ele.founts))
            {
                string style = "";
                if (ele.font_border == "1")
                {
                    style = "Bold";
                }
                // The format arguments are out of order on purpose: {3} is the style and {2} is a
                // true/false border flag. The style is Bold only when font_border is "1", and the
                // border flag is false only when font_border is "3".
                ele.font = string.Format("{0}, {1}pt, style={3}, border={2}", ele.founts, ele.font_size, ele.font_border != "3", style);
            }

            return ele;
        }

        /// <summary>
        /// Writes the image under files/purtemp/&lt;serial_no&gt;/img below the site root when an
        /// HTTP context exists, or else below the assembly's folder. It returns only the file name,
        /// which is the current tick count plus ".jpg".
        /// </summary>
        private string SaveImg(Bitmap img)
        {
            string path = Assembly.GetExecutingAssembly().Location;
            if (HttpContext.Current != null)
            {
                path = HttpContext.Current.Server.MapPath("~/");
            }
            string dir = Path.GetDirectoryName(path) + "/files/purtemp";
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            string baseDir = Path.GetFullPath(dir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            dir = dir + "/" + serial_no;
            string deviceDir = Path.GetFullPath(dir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            // serial_no is part of the path, so the resolved folder must be purtemp itself or lie
            // inside it; any other result throws before a folder is created.
            if (!deviceDir.Equals(baseDir, StringComparison.OrdinalIgnoreCase)
                && !deviceDir.StartsWith(baseDir + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception("无效的设备编号");
            }
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            dir = dir + "/img";
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            string imgs = DateTime.Now.Ticks.ToString() + ".jpg";
            img.Save(dir + "/" + imgs);
            return imgs;
        }

        public string RequestName()
        {
            return "imge_tag_create";
        }

        /// <summary>
        /// Target width is 575 pixels for the default template, 384 for "58X" and 500 otherwise,
        /// and height keeps the template's aspect ratio. For example, width 151, height 114 with
        /// "58X" gives rate 384/151 ≈ 2.543 and height 290. width must be positive, or the rate is
        /// infinite and Convert.ToInt32 throws.
        /// </summary>
        private Size getSize(out double rate)
        {
            rate = 1d;
            int w = 500;
            int h = 250;
            if (page_width == DefaultReport.defreport.Template)
            {
                w = 575;
            }
            else if (page_width == "58X")
            {
                w = 384;
            }
            rate = w * 1d / width;
            h = Convert.ToInt32(rate * height);
            return new Size(w, h);
        }

        /// <summary>
        /// One rendered tag. img_name is always set, and only one of img64 or img is filled,
        /// depending on getimg64.
        /// </summary>
        public class tmp_item_price_tag
        {
            public string item_no
            {
                get;
                set;
            }

            public string item_name
            {
                get;
                set;
            }

            public string img_name
            {
                get;
                set;
            }

            public int page_width
            {
                get;
                set;
            }

            public string img64
            {
                get;
                set;
            }

            public Bitmap img
            {
                get;
                set;
            }
        }
    }
}
