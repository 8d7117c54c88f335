/*
 * Builds a tag image for each item that matches a barcode and returns them together as a JSON
 * result. Execute first gets the tag template, made of a master record and an ordered list of
 * detail elements. It takes the template from a cache keyed by serial number, template type and
 * tag name, or else loads it from two database queries and caches it. It then looks up the
 * matching items and their special prices through two other request objects that share this
 * request's branch, serial, operator and uuid values. For each item row it works out store,
 * promotion and member prices and renders the row through the template into a PNG encoded as
 * Base64.
 */
using Globals.Result;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.IO;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Utility;
using Ixdenex.DataAccessEx;
using Tiger.Print.Converter;

namespace ObmeNia.Service.Request
{
    public class create_tag_request : base_request, IRequest
    {
        private string _branch_no;
        private string _barcode;
        private string _tag_name;
        private string _page_width;
        private string _printer_mode;

        public string branch_no
        {
            get { return _branch_no; }
            set { _branch_no = value; }
        }

        public string barcode
        {
            get { return _barcode; }
            set { _barcode = value; }
        }

        public string tag_name
        {
            get { return _tag_name; }
            set { _tag_name = value; }
        }

        public string page_width
        {
            get { return _page_width; }
            set { _page_width = value; }
        }

        public string printer_mode
        {
            get { return _printer_mode; }
            set { _printer_mode = value; }
        }

        public string Execute()
        {
            TagMaster master_cache = new TagMaster();
            List<TagDetail> detail_cache = new List<TagDetail>();
            // A cache hit supplies both the master and the details and skips the database
            // completely. The cached objects are then used as they are for rendering.
            ZKMPrintTemplateCache.ZKMTemplate zkm = ZKMPrintTemplateCache.GetTemplateCache(serial_no, ZKMPrintTemplateCache.TemplateType.TAG, tag_name);
            if (zkm != null)
            {
                master_cache = (TagMaster)zkm.Master;
                detail_cache = zkm.Detail;
            }
            else
            {
                // Two statements in one batch return two result tables: the master settings, then
                // the detail elements in oid order, which is the order they are later handed to
                // the renderer.
                string sql = @" select tag_name,tag_size,row_spacing,print_rotate from ds_tag_master where tag_type = @tag_name;
                               select tag_name,tag_ele,text,x,y,width,height,member,
                                      display,ele_type,folding,font_bold,font_border,
                                      font_size,format,founts,other1,other2,other3,
                                      barcode_format
                               from ds_tag_detail 
                               where tag_type = @tag_name 
                               order by oid ";
                List<SqlParameter> list_pars = new List<SqlParameter>()
                {
                    Utility.Utility.CreateDbParameter("@tag_name",tag_name)
                };
                var rd_D = DataService.ExecuteDataSet(dbHelper, sql, list_pars.ToArray());
                // A failed query result is serialized unchanged, so the caller gets the data
                // layer's own error.
                if (!rd_D.Result)
                    return JsonConvert.SerializeObject(rd_D);
                // Any table count other than two means the batch did not return both result sets.
                // This is reported as an error result rather than thrown.
                if (rd_D.Data.Tables.Count != 2)
                {
                    TigerResult<string> rs = new TigerResult<string>();
                    rs.Result = false;
                    rs.ErrKey = "ERROR";
                    rs.ErrMessage = "未設定標籤模版";
                    return JsonConvert.SerializeObject(rs);
                }
                DataTable dt1 = rd_D.Data.Tables[0];
                DataTable dt3 = rd_D.Data.Tables[1];
                // Each master row overwrites the same object, so with several matching rows the
                // last one wins, and with none the master keeps its defaults. tag_frame is set to
                // "0" whatever the data says.
                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    master_cache.tag_name = dt1.Rows[i]["tag_name"].ToString();
                    master_cache.tag_size = dt1.Rows[i]["tag_size"].ToString();
                    master_cache.row_spacing = dt1.Rows[i]["row_spacing"].ToString();
                    master_cache.tag_frame = "0";
                    master_cache.print_rotate = dt1.Rows[i]["print_rotate"].ToString();
                }
                // 取得標籤明細
                for (int t = 0; t < dt3.Rows.Count; t++)
                {
                    var td = new TagDetail();
                    td.tag_name = dt3.Rows[t]["tag_name"].ToString();
                    td.tag_ele = dt3.Rows[t]["tag_ele"].ToString();
                    td.text = dt3.Rows[t]["text"].ToString();
                    td.x = dt3.Rows[t]["x"].ToString();
                    td.y = dt3.Rows[t]["y"].ToString();
                    td.width = dt3.Rows[t]["width"].ToString();
                    td.height = dt3.Rows[t]["height"].ToString();
                    td.member = dt3.Rows[t]["member"].ToString();
                    td.display = dt3.Rows[t]["display"].ToString();
                    td.ele_type = dt3.Rows[t]["ele_type"].ToString();
                    td.folding = dt3.Rows[t]["folding"].ToString();
                    td.font_bold = dt3.Rows[t]["font_bold"].ToString();
                    td.font_border = dt3.Rows[t]["font_border"].ToString();
                    td.font_size = dt3.Rows[t]["font_size"].ToString();
                    td.format = dt3.Rows[t]["format"].ToString();
                    td.founts = dt3.Rows[t]["founts"].ToString();
                    td.other1 = dt3.Rows[t]["other1"].ToString();
                    td.other2 = dt3.Rows[t]["other2"].ToString();
                    td.other3 = dt3.Rows[t]["other3"].ToString();
                    td.barcode_format = dt3.Rows[t]["barcode_format"].ToString();
                    detail_cache.Add(td);
                }
                // The template is stored even when either table was empty, so later calls with the
                // same serial number and tag name reuse it without querying again.
                ZKMPrintTemplateCache.AddOrUpdate(
                    serial_no,ZKMPrintTemplateCache.TemplateType.TAG,tag_name,
                    master_cache,detail_cache);
            }

            // The item lookup searches by barcode with an empty item number. It passes this
            // class's name both as accurate and to Realize, and the db helper must be set before
            // Realize runs.
            q_item_request reqQ = new q_item_request();
            reqQ.accurate = nameof(create_tag_request);
            reqQ.item_no = string.Empty;
            reqQ.search = barcode;
            reqQ.branch_no = branch_no;
            reqQ.serial_no = serial_no;
            reqQ.oper_id = oper_id;
            reqQ.uuid = uuid;
            reqQ.SetDbHelper();
            var rdd = reqQ.Realize<DataTable>(nameof(create_tag_request));

            // Special prices are fetched for the same barcode. If this result fails, the code
            // carries on and store prices simply stay at the item price.
            q_pm_spec_price_request reqP = new q_pm_spec_price_request();
            reqP.item_no = string.Empty;
            reqP.barcode = barcode;
            reqP.branch_no = branch_no;
            reqP.serial_no = serial_no;
            reqP.oper_id = oper_id;
            reqP.uuid = uuid;
            reqP.SetDbHelper();
            var rp = reqP.Realize();

            List<create_tag_resp> result = new List<create_tag_resp>();
            // A failed or empty item lookup throws, unlike the template errors above, which return
            // an error result.
            if (!rdd.Result || rdd.Data.Rows.Count <= 0)
                throw new Exception("未設定標籤模版");

            // The three computed price columns are added to the item table so they reach the
            // per-row dictionary along with the query's own columns.
            rdd.Data.Columns.Add("mem_price", typeof(decimal));
            rdd.Data.Columns.Add("promo_price", typeof(decimal));
            rdd.Data.Columns.Add("store_price", typeof(decimal));

            foreach (DataRow row in rdd.Data.Rows)
            {
                Dictionary<string, object> dict = new Dictionary<string, object>();
                string item_no = row["item_no"].ToString().Trim();
                decimal rp_price = 0;
                decimal pm_Price = 0;
                decimal m_price = 0;
                // 正式價格
                decimal up_price = 0;
                // TryParse leaves 0 when item_price is not numeric.
                decimal.TryParse(row["item_price"].ToString(), out up_price);
                row["store_price"] = up_price;
                if (rp.Result)
                {
                    // The filter doubles single quotes, as DataTable expressions require, so an
                    // item number such as A'1 still matches.
                    DataRow[] spec = rp.Data.Select(string.Format("item_no='{0}'", item_no.Replace("'", "''")));
                    // Only the first matching special-price row is used, and only a positive
                    // promo_price replaces the store price. Otherwise rp_price stays 0.
                    if (spec.Length != 0 && decimal.TryParse(spec[0]["promo_price"].ToString(), out rp_price) && rp_price > decimal.Zero)
                        row["store_price"] = rp_price;
                }

                // The policy_no text becomes the promotion price. Empty or non-numeric text gives
                // 0.
                var p_s = row["policy_no"].ToString();
                decimal p_price = 0;
                if (!string.IsNullOrEmpty(p_s))
                {
                    decimal.TryParse(p_s,out p_price);
                }
                row["promo_price"] = p_price;
                // The member-price base is the lower of the item price and a positive special
                // price. For example, item 50 and special 45 give 45.
                if (up_price > rp_price && rp_price > 0)
                    up_price = rp_price;
                // 會員價格
                var m_s = row["amt_mem_price"].ToString();
                if (!string.IsNullOrEmpty(m_s) && decimal.TryParse(m_s, out m_price))
                {
                    // The member value is added to one and divided into the base, then rounded to
                    // two places with banker's rounding. For example, base 110 and value 0.1 give
                    // 110 / 1.1 = 100.00.
                    pm_Price = decimal.Round(up_price / (decimal.One + m_price), 2, MidpointRounding.ToEven);
                }
                // If there is no usable member value or the result is not positive, the member
                // price falls back to the base price.
                if (pm_Price <= decimal.Zero)
                    pm_Price = up_price;
                row["mem_price"] = pm_Price;
                // 特規報表格式調整
                for (int w=0;w<rdd.Data.Columns.Count;w++)
                {
                    string cn = rdd.Data.Columns[w].ColumnName;
                    object o = row[cn];
                    // These four columns are unboxed as decimal and shown with two decimals, so
                    // 12.5 becomes "12.50". mem_price keeps its raw decimal value.
                    if (cn == "item_price" || cn == "promo_price" || cn == "vip_rate" || cn == "store_price")
                    {
                        o = ((decimal)o).ToString("0.00");
                    }
                    dict[cn] = o;
                }

                try
                {
                    // 生成物件標籤圖片
                    TicketObject b = TicketDesignerHelper.GenerateTicketImage(master_cache, detail_cache, dict, 203, 10);
                    var t = new create_tag_resp();
                    t.item_no = item_no;
                    t.width = b.PageWidthMM;
                    t.height = b.PageHeightMM;
                    if (b != null)
                    {
                        using (MemoryStream m = new MemoryStream())
                        {
                            // The image is encoded as PNG in memory and turned into Base64 text,
                            // so the JSON response can carry it.
                            b.Image.Save(m, ImageFormat.Png);
                            // 轉換Base64
                            byte[] bytes = m.ToArray();
                            string base64 = Convert.ToBase64String(bytes);
                            t.base64 = base64;
                            result.Add(t);
                        }
                        // The bitmap is disposed once encoded, because only the Base64 text is
                        // kept.
                        b.Image.Dispose();
                    }          
                }
                catch(Exception)
                {
                    // A rendering failure on any row abandons the whole batch and returns a single
                    // error result. Images already made for earlier rows are discarded.
                    TigerResult<string> rs = new TigerResult<string>();
                    rs.Result = false;
                    rs.ErrKey = "ERROR";
                    rs.ErrMessage = "標籤生成異常，重新生成";
                    return JsonConvert.SerializeObject(rs);
                }
            }

            TigerResult<List<create_tag_resp>> rp1 = new TigerResult<List<create_tag_resp>>(result);
            // The total counts only the rows whose image was added to the result.
            rp1.Total = new Total(result.Count, 1, 1);

            return JsonConvert.SerializeObject(rp1);
        }

        public string RequestName()
        {
            // Fixed identifier naming this request type.
            return "CREATE_TAG";
        }
    }
}
