/*
 * Creates a purchase order from a JSON array of order lines and returns the outcome as a
 * serialized IxdenexResult. Input is rejected when the text is empty, the list is empty or any
 * line has a zero price. Each line becomes a detail SQL fragment from import_data_request under
 * one shared uuid, and that batch runs first. pr_app_mrp_import_data then yields the sheet number,
 * which is put into the per-line price-type rows before those rows run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ObmeNia.Service.Utility;
using Newtonsoft.Json;
using ObmeNia.Service.Models;
using ObmeNia.Service.InterFace;
using Globals.Result;
using ObmeNia.Service.Tool;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 采购订单2
    /// </summary>
    public class po_purOrder_create2_request : base_request, IRequest
    {
        /// <summary>
        /// JSON array whose elements map to pur_data; null or empty text is rejected before
        /// parsing.
        /// </summary>
        public string jsondata { get; set; }
        public string Execute()
        {
            if (string.IsNullOrEmpty(this.jsondata))
            {
                IxdenexResult<string> result0 = new IxdenexResult<string>(false, "NotJsonData");
                result0.ErrKey = "cpswebvsys";
                return JsonConvert.SerializeObject(result0).ToString();
            }

            var datas = JsonConvert.DeserializeObject<List<pur_data>>(this.jsondata);
            if (datas == null || datas.Count == 0)
            {
                IxdenexResult<string> result0 = new IxdenexResult<string>(false, "NotJsonData");
                result0.ErrKey = "cpswebvsys";
                return JsonConvert.SerializeObject(result0).ToString();
            }
            // A single zero in_price rejects the whole batch before any SQL is built or run.
            if (datas.Any(t => t.in_price == 0))
            {

                IxdenexResult<string> result0 = new IxdenexResult<string>(false, "未录入价格，请重新录入");
                result0.ErrKey = "cpswebvsys";
                return JsonConvert.SerializeObject(result0).ToString();
            }
            //明细
            import_data_request request = new import_data_request();
            // Carries the caller's serial, operator and uuid into the inner request that builds
            // and imports the detail rows.
            request.serial_no = this.serial_no;
            request.oper_id = this.oper_id;
            request.uuid = this.uuid;
            DateTime dt = DateTime.Now;
            string pur_date = dt.ToString("yyyyMMdd");
            DateTime del_date = DateTime.Now.AddDays(7);
            // The same uuid is passed to every add call and then to pr_app_mrp_import_data,
            // grouping all lines of this call.
            string uuid = Guid.NewGuid().ToString();
            // Numbers lines from 1; the same value is the detail line_no and the second column of
            // the matching async line row.
            int seq = 1;
            StringBuilder sb = new StringBuilder();
            StringBuilder sbSql = new StringBuilder();
            request.SetDbHelper();
            foreach (var t in datas)
            {
                SheetDetail req = new SheetDetail();
                req.line_no = seq.ToString();
                req.item_no = t.item_no;
                req.real_qty = t.order_qty.ToString();
                req.price = t.in_price.ToString();
                // When SheetDetail leaves the field empty, the literal text "@sale_price" is
                // written in its place.
                if (string.IsNullOrEmpty(req.sale_price))
                {
                    req.sale_price = "@sale_price";
                }
                if (string.IsNullOrEmpty(req.sale_qty))
                {
                    req.sale_qty = "@sale_price";
                }

                // pur_date is passed twice, and the delivery date is today plus 7 days in yyyyMMdd
                // form.
                sbSql.Append(request.add(uuid, pur_date, t.branch_no, t.sup_no, pur_date, del_date.ToString("yyyyMMdd"), "", "", req));

                // Doubling quotes keeps the value inside its quoted SQL literal, so a'b becomes
                // a''b.
                string in_price_type = t.in_price_type == null ? null : t.in_price_type.Replace("'", "''");
                sb.Append(string.Format(
                            @"
                            INSERT #_pur_po_async_line VALUES(
                                        '@sheet_no',
                                        {0},
                                        '{1}',
                                        {2}
                                    );", seq, in_price_type, t.pack_qty));
                seq += 1;
            }

            try
            {
                DataService.ExecuteNonQuery(dbHelper, sbSql.ToString());
                // approve_flag is read from the first line only and applies to the whole sheet.
                string sheet_no = request.pr_app_mrp_import_data(uuid, "", SheetType.PO, "purOrder", datas[0].approve_flag, this.oper_id);
                // The '@sheet_no' placeholder can only be filled now, after the sheet number has
                // been created.
                DataService.ExecuteNonQuery(dbHelper, sb.ToString().Replace("@sheet_no", sheet_no));
                return JsonConvert.SerializeObject(new IxdenexResult<string>(sheet_no)).ToString();
            }
            catch (Exception ex)
            {
                // Any failure in the three steps is logged, and its message is returned as the
                // error text.
                Logs.Error("po_purOrder_create2_request", ex.Message);
                IxdenexResult<string> result0 = new IxdenexResult<string>(false, ex.Message);
                result0.ErrKey = "cpswebvsys";
                return JsonConvert.SerializeObject(result0).ToString();
            }
        }

        public string RequestName()
        {
            return "po_purOrder_create2";
        }

        /// <summary>
        /// Shape of one element of jsondata.
        /// </summary>
        private class pur_data
        {
            public string branch_no { get; set; }
            public string item_no { get; set; }
            public decimal order_qty { get; set; }
            public decimal pack_qty { get; set; }
            public decimal in_price { get; set; }
            public string in_price_type { get; set; }
            public string sup_no { get; set; }
            public string approve_flag { get; set; }
        }
    }
}
