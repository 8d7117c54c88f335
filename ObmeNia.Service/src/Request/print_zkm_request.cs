/*
 * Issues a discount barcode label. It checks the discounted amount, then reads a date prefix, the
 * last issued serial and a two-character segment from a stored procedure. From these it builds the
 * next code with an EAN-13 style check digit, records the code in rt_dsctbar_print and renders a
 * label image. The label layout (one master row plus element rows) is queried on first use and
 * then kept in ZKMPrintTemplateCache under serial_no with the fixed branch "NO_BRANCH", so later
 * calls skip that query. Each return path yields a JSON-serialized TigerResult string, and each
 * failure returns before the steps that follow it.
 */
using Globals.Result;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Utility;
using Ixdenex.DataAccessEx;
using Tiger.Print.Converter;

namespace ObmeNia.Service.Request
{
    public partial class print_zkm_request : base_request, IRequest
    {
        /// <summary>
        /// The code with its EAN-13 check digit appended: digits weighted 3 and 1 alternately from
        /// the right, the digit that rounds the sum up to a multiple of ten.
        /// </summary>
        private static string GenerateEAN13(string code)
        {
            // The sum walks the code from its last character leftward, so the rightmost digit
            // always gets weight 3 whatever the code length.
            int sum = 0;
            for (int i = 0; i < code.Length; i++)
            {
                // Subtracting '0' turns an ASCII digit character into its value 0-9.
                int digit = code[code.Length - 1 - i] - '0';
                sum += i % 2 == 0 ? digit * 3 : digit;
            }
            // Worked example: for "12", i=0 reads 2 (×3 = 6) and i=1 reads 1 (×1), giving a sum of
            // 7, a check digit of (10-7)%10 = 3 and the result "123". The outer %10 turns a sum
            // already divisible by ten into check digit 0 instead of 10, so an empty code yields
            // "0".
            return code + ((10 - sum % 10) % 10).ToString();
        }
        /// <summary>
        /// 门店编号
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 商品条码
        /// </summary>
        public string item_no { get; set; }

        /// <summary>
        /// 实际商品条码
        /// </summary>
        public string real_item_no { get; set; }

        /// <summary>
        /// 打印机型号
        /// </summary>
        public string printer_mode { get; set; }

        /// <summary>
        /// 打印类型
        ///  1 生成图片 base64 2  直接打印
        /// </summary>
        public int print_type { get; set; }

        /// <summary>
        /// 打印类型 0、 LSCOUS100    1 44,7X11,9
        /// </summary>
        public string dsctbar_type { get; set; }

        /// <summary>
        /// 商品售价
        /// </summary>
        public decimal sale_price { get; set; }

        /// <summary>
        /// 折扣
        /// </summary>
        public decimal dsct_rate { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string item_name { get; set; }

        /// <summary>
        /// 编码方式：0：直接生成 1：生成枝编 
        /// </summary>
        public int code_type { get; set; }

        /// <summary>
        /// 枝编编码
        /// </summary>
        public string dsctbar_name { get; set; }

        /// <summary>
        /// 是否组装打折attr
        /// </summary>
        public string dsctbar_flag { get; set; }


        /// <summary>
        /// 折后金额
        /// </summary>
        public decimal adjust_amount { get; set; }


        /// <summary>
        /// Passed unchanged into the label data under the "qty" key; it is never parsed as a number
        /// here.
        /// </summary>
        public string qty { get; set; }

        

        /// <summary>
        /// 执行
        /// </summary>
        /// <returns></returns>
        public string Execute()
        {
            string sql;
            List<SqlParameter> lisParms;
            TigerResult<DataSet> result_Ds;
            TigerResult<DataSet> result_template;
            TagMaster master = null;

            List<TagDetail> detail_list = null;

            ZKMPrintTemplateCache.ZKMTemplate cache;

            string member = string.Empty;
            string serial = string.Empty;
            string other3 = string.Empty;
            int int_6_serial = 0;
            string six_serial = string.Empty;
            string zkm_code = string.Empty;
            StringBuilder strDetailSQL;
            List<SqlParameter> lstParameter;

            TigerResult<int> result_int;

            string n7 = string.Empty;
            string n8 = string.Empty;
            string n9 = string.Empty;
            Dictionary<string, object> dsctbar_info;

            TicketObject image = null;

            print_image_request.image_command image_command = null;

            string image_base64;

            // With dsctbar_flag "1" the label carries a fixed discounted amount rather than a
            // rate, so that amount must be positive; a zero or negative adjust_amount first falls
            // back to dsct_rate.
            if (dsctbar_flag == "1")
            {
                if (adjust_amount <= decimal.Zero)
                {
                    adjust_amount = dsct_rate;
                }

                if (adjust_amount <= decimal.Zero)
                {
                    // Validation failures use the same MSG_DB_CONN_FAILED key as database
                    // failures; only ErrMessage tells them apart.
                    var result = new TigerResult<string>();
                    result.Result = false;
                    result.ErrKey = Constant.MSG_DB_CONN_FAILED;
                    result.ErrMessage = "折后金额必须大于0";
                    return JsonConvert.SerializeObject(result);
                }
            }

            // Only dsctbar_type is sent; the returned tables supply the date prefix, the last
            // issued serial and the other3 segment read further down.
            sql = "sp_print_zkm_check_item";

            lisParms = new List<SqlParameter>();

            lisParms.Add(Utility.Utility.CreateDbParameter("@dsctbar_type", dsctbar_type));

            result_Ds = DataService.ExecuteDataSet(dbHelper, sql, lisParms.ToArray());

            // Stops when the call fails or returns no tables at all; this check does not confirm
            // how many tables came back.
            if (result_Ds.Result == false || result_Ds.Data.Tables.Count <= 0)
            {
                var result = new TigerResult<string>();
                result.Result = false;
                result.ErrKey = Constant.MSG_DB_CONN_FAILED;
                result.ErrMessage = "未查询到商品条码信息";
                return JsonConvert.SerializeObject(result);
            }

            // These fresh objects are filled by the template query on a cache miss and replaced by
            // the cached ones on a hit.
            master = new TagMaster();
            detail_list = new List<TagDetail>();

            // The cache key is serial_no plus the ZKM template type and the constant branch
            // "NO_BRANCH", so every branch shares one layout per serial_no.
            cache = ZKMPrintTemplateCache.GetTemplateCache(serial_no, ZKMPrintTemplateCache.TemplateType.ZKM, "NO_BRANCH");

            if (cache == null)
            {
                string id = "sp_pc_query_pc_crm_zkm_print_template";

                lisParms = new List<SqlParameter>
                {
                    Utility.Utility.CreateDbParameter("@branch_no", "NO_BRANCH"),
                };

                result_template = DataService.ExecuteDataSet(dbHelper, id, lisParms.ToArray());

                if (result_template.Result == false)
                {
                    // A failed template query is passed back with its own error fields.
                    return JsonConvert.SerializeObject(result_template);
                }

                // The procedure must return exactly two tables: table 0 holds the label master,
                // table 1 its elements.
                if (result_template.Data.Tables.Count != 2)
                {
                    var result = new TigerResult<string>();
                    result.Result = false;
                    result.ErrKey = Constant.MSG_DB_CONN_FAILED;
                    result.ErrMessage = Constant.KEY_NO_DATA_FOUND;
                    return JsonConvert.SerializeObject(result);
                }

                DataTable master_table = result_template.Data.Tables[0];
                DataTable detail_table = result_template.Data.Tables[1];

                // Each row overwrites the same master object, so with several rows the last one
                // wins, and with none master stays as constructed.
                for (int i = 0; i < master_table.Rows.Count; i++)
                {
                    master.tag_name = master_table.Rows[i]["tag_name"].ToString();

                    master.tag_size = master_table.Rows[i]["tag_size"].ToString();

                    master.row_spacing = master_table.Rows[i]["row_spacing"].ToString();

                    // tag_frame is forced to "0" rather than read from the row.
                    master.tag_frame = "0";

                    master.print_rotate = master_table.Rows[i]["print_rotate"].ToString();
                }

                for (int i = 0; i < detail_table.Rows.Count; i++)
                {
                    // Every detail row becomes one layout element, copied column by column as
                    // strings; a column missing from the table makes the row indexer throw.
                    TagDetail tag_detail = new TagDetail();

                    tag_detail.tag_name = detail_table.Rows[i]["tag_name"].ToString();
               
                    tag_detail.tag_ele = detail_table.Rows[i]["tag_ele"].ToString();

                    tag_detail.text = detail_table.Rows[i]["text"].ToString();

                    tag_detail.x = detail_table.Rows[i]["x"].ToString();

                    tag_detail.y = detail_table.Rows[i]["y"].ToString();

                    tag_detail.width = detail_table.Rows[i]["width"].ToString();

                    tag_detail.height = detail_table.Rows[i]["height"].ToString();

                    tag_detail.member = detail_table.Rows[i]["member"].ToString();

                    tag_detail.display = detail_table.Rows[i]["display"].ToString();

                    tag_detail.ele_type = detail_table.Rows[i]["ele_type"].ToString();

                    tag_detail.folding = detail_table.Rows[i]["folding"].ToString();

                    tag_detail.font_bold = detail_table.Rows[i]["font_bold"].ToString();
                    tag_detail.font_border = detail_table.Rows[i]["font_border"].ToString();

                    tag_detail.font_size = detail_table.Rows[i]["font_size"].ToString();


                    tag_detail.format = detail_table.Rows[i]["format"].ToString();

                    tag_detail.founts = detail_table.Rows[i]["founts"].ToString();

                    tag_detail.other1 = detail_table.Rows[i]["other1"].ToString();

                    tag_detail.other2 = detail_table.Rows[i]["other2"].ToString();

                    tag_detail.other3 = detail_table.Rows[i]["other3"].ToString();

                  
                    tag_detail.barcode_format = detail_table.Rows[i]["barcode_format"].ToString();


                    detail_list.Add(tag_detail);
                }

                //写入缓存
                ZKMPrintTemplateCache.AddOrUpdate(serial_no,
                                                  ZKMPrintTemplateCache.TemplateType.ZKM,
                                                  "NO_BRANCH",
                                                  master,
                                                  detail_list);
            }
            else
            {
                //读取缓存成功 
                master = cache.Master;
                detail_list = cache.Detail;
            }

            // Reset before reading the check result; other3 defaults to "00" when table 3 has no
            // rows.
            member = string.Empty;
            serial = string.Empty;
            other3 = "00";

            // In each of these loops only the last row's value is kept, and an empty table leaves
            // the default.
            foreach (DataRow dr in result_Ds.Data.Tables[0].Rows)
            {
                member = dr["yyyymmdd"].ToString();
            }

            foreach (DataRow dr in result_Ds.Data.Tables[1].Rows)
            {
                serial = dr["serial"].ToString();
            }

            // Table 2 of the check result is not read; table 3 must exist, so the procedure has to
            // return at least four tables for this indexer to succeed.
            foreach (DataRow dr in result_Ds.Data.Tables[3].Rows)
            {
                other3 = dr["other3"].ToString();
            }

            // Without the date prefix no code can be built, so of the three values read above only
            // this one is required.
            if (string.IsNullOrEmpty(member))
            {
                var result = new TigerResult<string>();
                result.Result = false;
                result.ErrKey = Constant.MSG_DB_CONN_FAILED;
                result.ErrMessage = "未查询到进销存流水生成日期";
                return JsonConvert.SerializeObject(result);
            }

            int_6_serial = 0;
            if (!string.IsNullOrEmpty(serial))
            {
                // Characters 5 through 12 of the last serial hold its running number. The serial
                // must be at least 12 characters long or Substring throws, and a non-numeric slice
                // leaves int_6_serial at 0, so numbering restarts at 1.
                int.TryParse(serial.Substring(4, 8), out int_6_serial);
            }
            // Example: a slice "00000041" parses to 41, becomes 42 and is padded to "00000042";
            // with no serial at all the result is "00000001".
            int_6_serial++;
            six_serial = int_6_serial.ToString();
            // Values of eight or more digits are left as they are, so this segment can grow past
            // eight digits but is never truncated.
            if (six_serial.Length < 8)
            {
                six_serial = int_6_serial.ToString().PadLeft(8, '0');
            }

            // The body is the date prefix, other3 and the serial in that order; an 8-character
            // prefix, the default "00" and an 8-digit serial give 18 characters, and GenerateEAN13
            // appends one check digit for 19.
            zkm_code = GenerateEAN13(member + other3 + six_serial);

            strDetailSQL = new StringBuilder();
            // The new code is bound through the @serial_no parameter into the zkm_code column.
            strDetailSQL.AppendLine("INSERT INTO rt_dsctbar_print(dsctbar_type,zkm_code,other3,item_no,adjust_amount,create_time)");
            // With dsctbar_flag "1" adjust_amount is stored; otherwise the column gets a literal 0
            // and the matching parameter is not added below.
            if (dsctbar_flag == "1")
            {
                strDetailSQL.AppendLine("VALUES(@dsctbar_type,@serial_no,@other3,@item_no,@dsctbar_cout,NOW())");
            }
            else
            {
                strDetailSQL.AppendLine("VALUES(@dsctbar_type,@serial_no,@other3,@item_no,0,NOW())");
            }

            lstParameter = new List<SqlParameter>();

            lstParameter.Add(Utility.Utility.CreateDbParameter("@dsctbar_type", dsctbar_type));

            lstParameter.Add(Utility.Utility.CreateDbParameter("@serial_no", zkm_code));

            lstParameter.Add(Utility.Utility.CreateDbParameter("@other3", other3));

            lstParameter.Add(Utility.Utility.CreateDbParameter("@item_no", item_no));

            if (dsctbar_flag == "1")
            {
                lstParameter.Add(Utility.Utility.CreateDbParameter("@dsctbar_cout", adjust_amount));
            }

            result_int = DataService.ExecuteNonQuery(dbHelper, strDetailSQL.ToString(), lstParameter.ToArray());
            if (result_int.Result == false)
            {
                // An insert failure returns before any image is rendered, so no label is produced
                // for an unrecorded code.
                return JsonConvert.SerializeObject(result_int);
            }

            // Rate-based defaults treat dsct_rate as tenths: sale_price 20 and dsct_rate 8 give n8
            // "16.00", n7 "20.00" and n9 "8.0%".
            n8 = ((sale_price * dsct_rate) / 10).ToString("#0.00");

            n7 = sale_price.ToString("#0.00");

            n9 = dsct_rate.ToString("#0.0") + "%";

            // A fixed amount replaces the computed price and the rate is derived back from it:
            // sale_price 20 and adjust_amount 15 give 15/20*10 = 7.5, shown as "7.5%".
            if (dsctbar_flag == "1")
            {
                n8 = adjust_amount.ToString("#0.00");
                n9 = "";
                // n9 stays empty unless the amount is below the price; since adjust_amount was
                // checked to be positive, this condition also keeps sale_price from being zero in
                // the division.
                if (sale_price > adjust_amount)
                {
                    n9 = (adjust_amount / sale_price * 10).ToString("#0.0") + "%";
                }
            }

            // These values are handed to the image generator; the list price n7 is stored under
            // the key "n12" and the new code under "other4".
            dsctbar_info = new Dictionary<string, object>
            {
                ["dsctbar_name"] = dsctbar_name,
                ["other4"] = zkm_code,
                ["n8"] = n8,
                ["n9"] = n9,
                ["item_name"] = item_name,
                ["qty"] = qty,
                ["n12"] = n7
            };

            //调接口生成图片
            image = TicketDesignerHelper.GenerateTicketImage(master, detail_list, dsctbar_info, 203, 10);
            // Stays null when no image comes back, so the response then carries no print data.
            image_command = null;
            if (image != null)
            {
                // print_type 1 selects PrinterCommand; any other value selects DirectImage.
                if (print_type == 1)
                    image.CommandType = BuildCommandType.PrinterCommand;
                else
                    image.CommandType = BuildCommandType.DirectImage;
                // Only the exact printer_mode "SK813T" selects Linux_2Inch; every other value,
                // null included, falls back to Windous_58.
                image.PrinterMode = (printer_mode == "SK813T") ? PrinterMode.Linux_2Inch : PrinterMode.Windous_58;
                // Carriage returns are removed from the Base64 text before it is placed in the
                // response.
                image_base64 = Convert.ToBase64String(TicketDesignerHelper.BitmapConvertToPrintCommand(image, 128));
                image_base64 = image_base64.Replace("\r", "");

                image_command = new print_image_request.image_command();
                image_command.base64 = image_base64;

                // The bitmap is disposed once the print data has been produced from it.
                image.Image.Dispose();
            }
                
            // The response echoes item_no and real_item_no as received and adds the newly issued
            // code.
            dsctbar_result zkm_result = new dsctbar_result();
            zkm_result.image_command = image_command;
            zkm_result.item_no = item_no;
            zkm_result.real_item_no = real_item_no;
            zkm_result.zkm_code = zkm_code;
           
            return JsonConvert.SerializeObject(new TigerResult<dsctbar_result> (zkm_result));
        }

        /// <summary>
        /// 请求接口描述
        /// </summary>
        /// <returns></returns>
        public string RequestName()
        {
            // Fixed label naming this request.
            return "3.5.4资料CRM打印";
        }
    }
}
