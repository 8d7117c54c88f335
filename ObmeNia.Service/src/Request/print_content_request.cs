/*
 * Turns a stored document into printable receipt text for a POS printer, with the kind of document
 * chosen by a one-letter print type. For most types, Execute loads the record through a matching
 * query request, binds it under keys such as table_order and table_items to a report template read
 * by GetReportTemplate, and renders it with a TextPrinter into one string. The promotion summary
 * and the test page are instead composed line by line with PrintUtil. The text can then be
 * Base64-encoded in GB2312, the sheet's print_record rows are flagged as content-printed, and the
 * outcome is returned as serialized JSON.
 */
using Globals.Result;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using ObmeNia.Service.Models;
using ObmeNia.Service.Utility;
using Tiger.Priter.POSPrinter;
using Tiger.Print.Converter;
using Tiger.Report.Design.Model;
using Tiger.Report.Print;
using static ObmeNia.Service.Request.q_apply_sum_query_request;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// Execute copies this request's inherited uuid, serial_no and oper_id onto each nested query
    /// request, and calls SetDbHelper on each one before it queries.
    /// </summary>
    public class print_content_request : base_request, InterFace.IRequest
    {
        /// <summary>
        /// Selects the branch in Execute. The values p, e, D, u, d, s, i, a and w are handled; any
        /// other value matches no case, leaves the content empty and still runs the print_record
        /// update. It must not be null, because Execute trims it first.
        /// </summary>
        public string print_type { get; set; }
        /// <summary>
        /// Key of the document to print. The POS sale branch passes it as flow_no, and it also
        /// selects the print_record rows that are updated after rendering.
        /// </summary>
        public string sheet_no { get; set; }
        public string branch_no { get; set; }
        public string printer { get; set; }
        /// <summary>
        /// Paper width in millimetres. Null or 0 becomes 80, and the value picks both the template
        /// size in GetReportTemplate and the PaperType for hand-built text.
        /// </summary>
        public int? page_size { get; set; }
        /// <summary>
        /// Any non-empty value switches the returned data to Base64 of GB2312 bytes; null or empty
        /// returns the plain text.
        /// </summary>
        public string new_print { get; set; }

        /// <summary>
        /// JSON for apply_sum_print_condition, read only by the promotion branch; null or empty
        /// leaves the default condition in place.
        /// </summary>
        public string extend_condition { get; set; }

        /// <summary>
        /// Every path returns a serialized result: either a TigerResult&lt;string&gt; with the
        /// rendered content, or the failed result of a nested query or of the print_record update,
        /// passed back unchanged.
        /// </summary>
        public string Execute()
        {
            TigerResult<string> result = new TigerResult<string>("");

            string buff = "";

            // Prepares dbHelper, which is used at the end for the print_record update; the nested
            // queries call SetDbHelper on themselves.
            SetDbHelper();

            if (this.page_size == null || this.page_size == 0)
            {
                this.page_size = 80;
            }

            // One fixed serial_no value forces 58 mm paper, overriding both the default and any
            // size the caller passed.
            if (serial_no == "0000000000")
            {
                this.page_size = 58;
            }

            // Shared by the template-driven branches: each assigns Items from a template and a
            // DataSource before Print fills buff through the ref parameter.
            ReportPrint report = new ReportPrint();

            print_type = print_type.Trim();

            switch (print_type)
            {
                #region 采购
                case "p":
                    {
                        // Template 1 at the current page size; page_size was normalised above, so
                        // Value cannot be null here.
                        report.Items = this.GetReportTemplate(1, page_size.Value).Panels;

                        po_purOrder_query_request po_query = new po_purOrder_query_request
                        {
                            uuid = this.uuid,
                            serial_no = this.serial_no,
                            oper_id = this.oper_id,
                            sheet_no = this.sheet_no,
                            branch_no = this.branch_no
                        };
                        po_query.SetDbHelper();

                        var tPurOrderData = po_query.PoOrder();

                        if (!tPurOrderData.Result)
                        {
                            // A failed query is returned as it is, so the caller sees its own
                            // error rather than the not-found message.
                            return JsonConvert.SerializeObject(tPurOrderData);
                        }

                        // A successful query can still return no rows, so the total count is
                        // checked before Data[0] is indexed.
                        if (tPurOrderData.Total.TotalCount == 0)
                        {
                            return JsonConvert.SerializeObject(new TigerResult<string>(false, "未找到此单据!"));
                        }

                        // Only the first matching order is printed.
                        var purOrder = tPurOrderData.Data[0];

                        //主页
                        Dictionary<string, object> dict = new Dictionary<string, object>
                        {
                            { "table_order", purOrder },
                            { "table_items", purOrder.Items.ToList() }
                        };

                        // Every template-driven branch uses the keys table_order and table_items;
                        // only the POS sale branch adds table_payments.
                        report.DataSource = dict;

                        report.POSPrinter = new TextPrinter();

                        // Renders the template panels as text into buff; the first argument is
                        // passed empty in every branch.
                        report.Print("", ref buff);

                        break;
                    }
                #endregion

                #region 促销
                case "e":
                    {
                        // Starts from a default instance so condition is not null when its fields
                        // are copied below, even without extend_condition.
                        apply_sum_print_condition condition = new apply_sum_print_condition();

                        if (!string.IsNullOrEmpty(extend_condition))
                        {
                            condition = JsonConvert.DeserializeObject<apply_sum_print_condition>(extend_condition);
                        }

                        // Fetches up to 10000 rows as a single page, so the printout holds every
                        // result unless there are more than that.
                        q_apply_sum_query_request apply_query = new q_apply_sum_query_request
                        {
                            uuid = this.uuid,
                            search = condition.search,
                            order_status = condition.order_status,
                            sup_no = condition.sup_no,
                            class_no = condition.class_no,
                            brand_no = condition.brand_no,
                            start_date = condition.start_date,
                            end_date = condition.end_date,
                            branch_no = condition.branch_no,
                            serial_no = this.serial_no,
                            oper_id = this.oper_id,
                            pageSize = 10000,
                            page = 1
                        };
                        apply_query.SetDbHelper();

                        var tApplyData = apply_query.getdata();

                        if (!tApplyData.Result)
                        {
                            return JsonConvert.SerializeObject(tApplyData);
                        }

                        // Null and empty data are both reported with the NOT_FOUND error key,
                        // which the other branches do not set.
                        if (tApplyData.Data == null || tApplyData.Data.Count == 0)
                        {
                            TigerResult<string> tErr = new TigerResult<string>
                            {
                                Result = false,
                                ErrMessage = "未找到此单据!",
                                ErrKey = "NOT_FOUND"
                            };

                            return JsonConvert.SerializeObject(tErr);
                        }

                        // Gives the header text for each filter; each header line below is printed
                        // only when its text is non-empty.
                        var conditionText = apply_query.GetPrintConditionText(condition);

                        // Any size other than exactly 80 prints as 58 mm; for example, a requested
                        // 76 falls to 58 mm.
                        PaperType paper = this.page_size == 80 ? PaperType._80mm : PaperType._58mm;

                        var sb = new StringBuilder();

                        PrintUtil.AppendCenter(sb, paper, "促销汇总");
                        sb.Append(PrintUtil.NewLine);

                        // Shop and status share one row as two half-lines, so the closing newline
                        // is added only if at least one of them was printed.
                        if (!string.IsNullOrEmpty(conditionText.branch_name) || !string.IsNullOrEmpty(conditionText.order_status))
                        {
                            if (!string.IsNullOrEmpty(conditionText.branch_name))
                            {
                                PrintUtil.AppendHalfLine(sb, paper, "门店:", conditionText.branch_name);
                            }

                            if (!string.IsNullOrEmpty(conditionText.order_status))
                            {
                                PrintUtil.AppendHalfLine(sb, paper, "状态:", conditionText.order_status);
                            }

                            sb.Append(PrintUtil.NewLine);
                        }

                        if (!string.IsNullOrEmpty(conditionText.class_name))
                        {
                            PrintUtil.AppendOneLine(sb, paper, "类别:", conditionText.class_name);
                        }

                        if (!string.IsNullOrEmpty(conditionText.sup_name))
                        {
                            PrintUtil.AppendOneLine(sb, paper, "供应商:", conditionText.sup_name);
                        }

                        if (!string.IsNullOrEmpty(conditionText.brand_name))
                        {
                            PrintUtil.AppendOneLine(sb, paper, "品牌:", conditionText.brand_name);
                        }

                        // With both dates set, the text is the start date, a space, a dash, a
                        // space and the end date. With only an end date, it is two spaces then the
                        // end date, with no dash; with only a start date, the start date is
                        // followed by two spaces.
                        if (!string.IsNullOrEmpty(conditionText.start_date) || !string.IsNullOrEmpty(conditionText.end_date))
                        {
                            PrintUtil.AppendOneLine(sb, paper, "日期:",
                                conditionText.start_date + " "
                                + (!string.IsNullOrEmpty(conditionText.start_date) && !string.IsNullOrEmpty(conditionText.end_date) ? "-" : "")
                                + " " + conditionText.end_date);
                        }

                        sb.Append(PrintUtil.NewLine);

                        // Declared outside the item loop, so branch changes are tracked across
                        // items too. A dashed rule is printed whenever a detail's branch differs
                        // from the previous detail's, and never before the very first detail.
                        string branchNo = "";

                        foreach (var applySum in tApplyData.Data)
                        {
                            PrintUtil.AppendOneLine(sb, paper, "商品:", applySum.item_name);
                            // Quantities print with two decimals, so 3 becomes 3.00. A null
                            // quantity appends nothing: a missing ordered quantity gives text like
                            // "A1 /5.00".
                            sb.Append(applySum.item_subno)
                                .Append(" ")
                                .Append(applySum.order_qty?.ToString("f2"))
                                .Append("/")
                                .Append(applySum.real_qty?.ToString("f2"))
                                .Append(PrintUtil.NewLine);

                            // Items with no detail list keep only their name and quantity lines,
                            // and the blank line after the item is skipped too.
                            if (applySum.ApplySumDetaills == null)
                            {
                                continue;
                            }

                            foreach (var detail in applySum.ApplySumDetaills)
                            {
                                if (!string.IsNullOrEmpty(branchNo) && detail.branch_no != branchNo)
                                {
                                    PrintUtil.AppendCenter(sb, paper, PrintUtil.repeat("-", PrintUtil.GetLengthByPaperType(paper)));
                                }

                                branchNo = detail.branch_no;

                                // work_date must have at least ten characters; its first ten are
                                // printed, and a shorter value makes Substring throw.
                                PrintUtil.AppendHalfLine(sb, paper, "", detail.work_date.Substring(0, 10));
                                // Second half-line with a one-space label, showing the branch name
                                // and the trimmed branch number in brackets.
                                PrintUtil.AppendHalfLine(sb, paper, PrintUtil.repeat(PrintUtil.Empty, 1), detail.branch_name + "(" + branchNo.Trim() + ")");
                                sb.Append(PrintUtil.NewLine);
                                // Missing quantities print as 0.00 here, unlike the item line
                                // above, where they print as nothing.
                                PrintUtil.AppendHalfLine(sb, paper, "申请数量:", detail.order_qty.GetValueOrDefault().ToString("f2"));
                                PrintUtil.AppendHalfLine(sb, paper, "实际数量:", detail.real_qty.GetValueOrDefault().ToString("f2"));
                                sb.Append(PrintUtil.NewLine);
                            }

                            sb.Append(PrintUtil.NewLine);
                        }

                        buff = sb.ToString();

                        break;
                    }
                #endregion

                #region 测试页
                // Test page built from fixed sample values plus the current date and time; it
                // reads no data and needs no sheet.
                case "D":
                    {
                        PaperType paper = this.page_size == 80 ? PaperType._80mm : PaperType._58mm;

                        var sb = new StringBuilder();

                        PrintUtil.AppendCenter(sb, paper, "打印测试");
                        PrintUtil.AppendHalfLine(sb, paper, "门店:", "测试门店");
                        PrintUtil.AppendHalfLine(sb, paper, "收银:", "001");
                        sb.Append(PrintUtil.NewLine);
                        PrintUtil.AppendOneLine(sb, paper, "单号:", "0000000001");
                        PrintUtil.AppendOneLine(sb, paper, "日期:", DateTime.Now.ToString());

                        // Column header line, with fixed runs of spaces between the four headings.
                        sb.Append("商品")
                            .Append(PrintUtil.repeat(PrintUtil.Empty, 5))
                            .Append("数量")
                            .Append(PrintUtil.repeat(PrintUtil.Empty, 2))
                            .Append("单价")
                            .Append(PrintUtil.repeat(PrintUtil.Empty, 2))
                            .Append("金额")
                            .Append(PrintUtil.repeat(PrintUtil.Empty, 2))
                            .Append(PrintUtil.NewLine);

                        // Five sample item rows, each a name line followed by the fixed numbers
                        // 1.2 and 23.54 passed to ItemDetailFormatter.
                        for (int i = 0; i < 5; i++)
                        {
                            PrintUtil.AppendOneLine(sb, paper, string.Format("商品{0}", i + 1), "");
                            PrintUtil.ItemDetailFormatter(sb, paper, "", 1.2m, 23.54m);
                        }

                        buff = sb.ToString();

                        break;
                    }
                #endregion

                #region 门店POS
                // Template 2 binds the order, its details and its payments, and the sheet number
                // is looked up as a flow number.
                case "u":
                    {
                        report.Items = this.GetReportTemplate(2, page_size.Value).Panels;

                        pos_sale_query_request pos_query = new pos_sale_query_request
                        {
                            uuid = this.uuid,
                            branch_no = this.branch_no,
                            serial_no = this.serial_no,
                            oper_id = this.oper_id,
                            flow_no = this.sheet_no
                        };
                        pos_query.SetDbHelper();

                        Dictionary<string, object> dict = new Dictionary<string, object>();

                        var tOrderData = pos_query.Orders();

                        // This query returns a collection rather than a TigerResult, so there is
                        // no failure flag to pass on; an empty result is the only check.
                        if (tOrderData.Count == 0)
                        {
                            return JsonConvert.SerializeObject(new TigerResult<string>(false, "未找到此单据!"));
                        }

                        // Only the first order is printed, even if several match.
                        var order = tOrderData.FirstOrDefault();

                        //主页
                        dict.Add("table_order", order);

                        //明细页
                        dict.Add("table_items", order.details);

                        //付款页
                        dict.Add("table_payments", order.payment);

                        report.DataSource = dict;

                        report.POSPrinter = new TextPrinter();

                        report.Print("", ref buff);

                        break;
                    }
                #endregion

                #region 门店POS   大订单
                // Both types use template 4 and the batch sale query.
                case "d":
                case "s":
                    {
                        report.Items = this.GetReportTemplate(4, page_size.Value).Panels;

                        pos_batch_sale_query_request pos_batch_sale_query = new pos_batch_sale_query_request
                        {
                            uuid = this.uuid,
                            branch_no = this.branch_no,
                            serial_no = this.serial_no,
                            oper_id = this.oper_id,
                            sheet_no = this.sheet_no
                        };
                        pos_batch_sale_query.SetDbHelper();

                        var tBatchOrderData = pos_batch_sale_query.Order();

                        if (!tBatchOrderData.Result)
                        {
                            return JsonConvert.SerializeObject(tBatchOrderData);
                        }

                        // FirstOrDefault turns an empty Data list into the not-found response.
                        PosBatchSale batchOrder = tBatchOrderData.Data.FirstOrDefault();

                        if (batchOrder == null)
                        {
                            return JsonConvert.SerializeObject(new TigerResult<string>(false, "未找到此单据!"));
                        }

                        Dictionary<string, object> dict = new Dictionary<string, object>();

                        dict.Add("table_order", batchOrder);

                        var items = batchOrder.details;

                        // Copies each non-null real_price over sale_price on the loaded objects,
                        // so the template's sale price shows the actual price; rows without a
                        // real_price keep their sale price. The same list is added to the data
                        // source, so the printout sees the change.
                        foreach (var item in items)
                        {
                            if (item.real_price != null)
                            {
                                item.sale_price = (decimal)item.real_price;
                            }
                        }

                        dict.Add("table_items", batchOrder.details);

                        report.DataSource = dict;

                        report.POSPrinter = new TextPrinter();

                        report.Print("", ref buff);

                        break;
                    }
                #endregion

                #region 门店POS  营业员
                // Same rendering as the batch sale branch, with template 4 and the same price
                // override, but the data comes from the batch order query.
                case "i":
                    {
                        report.Items = this.GetReportTemplate(4, page_size.Value).Panels;

                        pos_batch_order_query_request pos_batch_order_query = new pos_batch_order_query_request
                        {
                            uuid = this.uuid,
                            branch_no = this.branch_no,
                            serial_no = this.serial_no,
                            oper_id = this.oper_id,
                            sheet_no = this.sheet_no
                        };
                        pos_batch_order_query.SetDbHelper();

                        var tBatchOrderData = pos_batch_order_query.Order();

                        if (!tBatchOrderData.Result)
                        {
                            return JsonConvert.SerializeObject(tBatchOrderData);
                        }

                        PosBatchSale batchOrder = tBatchOrderData.Data.FirstOrDefault();

                        if (batchOrder == null)
                        {
                            return JsonConvert.SerializeObject(new TigerResult<string>(false, "未找到此单据!"));
                        }

                        Dictionary<string, object> dict = new Dictionary<string, object>();

                        dict.Add("table_order", batchOrder);

                        var items = batchOrder.details;

                        foreach (var item in items)
                        {
                            if (item.real_price != null)
                            {
                                item.sale_price = (decimal)item.real_price;
                            }
                        }

                        dict.Add("table_items", batchOrder.details);

                        report.DataSource = dict;

                        report.POSPrinter = new TextPrinter();

                        report.Print("", ref buff);

                        break;
                    }
                #endregion

                #region 门店POS出入库
                // Template 6, with the query restricted to the IO sheet type.
                case "a":
                    {
                        report.Items = this.GetReportTemplate(6, page_size.Value).Panels;

                        wh_inout_query_request wh_query = new wh_inout_query_request
                        {
                            uuid = this.uuid,
                            sheettype = SheetType.IO.ToString(),
                            branch_no = this.branch_no,
                            serial_no = this.serial_no,
                            oper_id = this.oper_id,
                            sheet_no = this.sheet_no
                        };
                        wh_query.SetDbHelper();

                        var resWhInOutdata = wh_query.PoOrder();

                        if (!resWhInOutdata.Result)
                        {
                            return JsonConvert.SerializeObject(resWhInOutdata);
                        }

                        var whInOutData = resWhInOutdata.Data.FirstOrDefault();

                        if (whInOutData == null)
                        {
                            return JsonConvert.SerializeObject(new TigerResult<string>(false, "未找到此单据!"));
                        }

                        Dictionary<string, object> dict = new Dictionary<string, object>();

                        dict.Add("table_order", whInOutData);

                        dict.Add("table_items", whInOutData.Items);

                        report.DataSource = dict;

                        report.POSPrinter = new TextPrinter();

                        report.Print("", ref buff);

                        break;
                    }
                // Template 5, with sheettype left unset; the template number and sheettype are the
                // only differences from the branch above.
                case "w":
                    {
                        report.Items = this.GetReportTemplate(5, page_size.Value).Panels;

                        wh_inout_query_request wh_query = new wh_inout_query_request
                        {
                            uuid = this.uuid,
                            branch_no = this.branch_no,
                            serial_no = this.serial_no,
                            oper_id = this.oper_id,
                            sheet_no = this.sheet_no
                        };
                        wh_query.SetDbHelper();

                        var resWhInOutdata = wh_query.PoOrder();

                        if (!resWhInOutdata.Result)
                        {
                            return JsonConvert.SerializeObject(resWhInOutdata);
                        }

                        var whInOutData = resWhInOutdata.Data.FirstOrDefault();

                        if (whInOutData == null)
                        {
                            return JsonConvert.SerializeObject(new TigerResult<string>(false, "未找到此单据!"));
                        }

                        Dictionary<string, object> dict = new Dictionary<string, object>();

                        dict.Add("table_order", whInOutData);

                        dict.Add("table_items", whInOutData.Items);

                        report.DataSource = dict;

                        report.POSPrinter = new TextPrinter();

                        report.Print("", ref buff);

                        break;
                    }
                #endregion
            }

            // The three line feeds are added only in this mode and before encoding, so they are
            // part of the Base64 payload.
            if (!string.IsNullOrEmpty(new_print))
            {
                buff = buff + "\n\n\n";

                // Encodes the text as GB2312 bytes rather than UTF-8, then as Base64 so the bytes
                // travel inside the JSON string.
                string encoded = Convert.ToBase64String(Encoding.GetEncoding("GB2312").GetBytes(buff));

                // Only '+' is escaped, as %2B, so it is not read as a space if the value is later
                // form-URL-decoded; '/' and '=' stay as they are.
                encoded = encoded.Replace("+", "%2B");

                result.Data = encoded;
            }
            else
            {
                result.Data = buff;
            }

            // Runs after every branch that did not return early, including the test page and an
            // unmatched print type, and flags every print_record row with this sheet_no.
            string sqlStr = string.Format("update print_record set content_printed=1 where sheet_no=@sheet_no", sheet_no);

            List<SqlParameter> parameters = new List<SqlParameter>();

            // The sheet number goes in as a parameter, so its value is never spliced into the SQL
            // text.
            parameters.Add((SqlParameter)Utility.Utility.CreateDbParameter("@sheet_no", sheet_no));

            TigerResult<int> updateResult = DataService.ExecuteNonQuery(dbHelper, sqlStr, parameters.ToArray());

            // If the flag cannot be written, the caller gets the update's failure instead of the
            // rendered content, which is discarded.
            if (!updateResult.Result)
            {
                return JsonConvert.SerializeObject(updateResult);
            }

            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// Reads the template row from the online source database rather than through dbHelper. The
        /// template number fills the serial_no filter and the page size fills the ReportSize
        /// filter, both formatted into the SQL as integers. DataJson holds Base64, which is decoded
        /// to JSON and deserialized into the panel list; Template1.Data is used without a check, so
        /// the query must yield a template.
        /// </summary>
        private Tiger.Report.Design.Model.ReportTemplate GetReportTemplate(int Template, int page_size)
        {
            string sqlStr = string.Format("select DataJson from ReportTemplate where serial_no={0} and ReportSize={2}", Template, serial_no, page_size);

            var Template1 = DataService.GetDataForSql<ReportTemplate>(ConnectionSetting.OnlineSourceDB, sqlStr);

            string rptStr = ImageConver.Base64StringToString(Template1.Data.DataJson);

            // The panels are stored on the returned template object itself, and callers read only
            // its Panels.
            Template1.Data.Panels = JsonConvert.DeserializeObject<List<ReportPanelData>>(rptStr);

            return Template1.Data;
        }

        /// <summary>
        /// Returns a fixed label saying this content print may only follow the cover-page print;
        /// Execute itself does not check that order and only sets content_printed afterwards.
        /// </summary>
        public string RequestName()
        {
            return "内页打印，只能在外页打印之后才能打印";
        }
    }
}
