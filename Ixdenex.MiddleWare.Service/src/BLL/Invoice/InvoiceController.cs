/*
 * Issues invoices for sales transactions and turns the QR code that comes back into an image and
 * printer bitmap commands. Start loads the invoice settings on a background thread. SendInvoic is
 * gated by the shared invoice_flag and error_msg fields, picks a config for the branch from
 * configs, fills each item's tax data from the database, then either runs an external tool (type
 * G) or posts an RSA-SHA256-signed request to the service at host. Both routes end in one path
 * that renders the QR code as TSPL or ESC/POS bytes. RedInvoic posts reversals, and GetPrintCmd
 * re-renders a stored image with the same format codes.
 */
using LogService = Ixdenex.MiddleWare.Business.LogService;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using Ixdenex.Open.Abstract;
using Ixdenex.Open.Abstract.Invoice;

namespace Ixdenex.MiddleWare.Service.BLL.Invoice
{
    /// <summary>
    /// 发票接口模块
    /// </summary>
    public static partial class InvoiceController
    {
        /// <summary>
        /// Gate checked first by SendInvoic: while false, every call fails at once with error_msg
        /// as its message and no config is looked at.
        /// </summary>
        private static bool invoice_flag = false;
        /// <summary>
        /// Invoice settings, one entry per branch; an entry whose branch_no is "" serves as the
        /// default for any branch without its own entry. SendInvoic picks from it and
        /// ExtendCallback walks all of it.
        /// </summary>
        private static List<Invoice_config_data> configs = new List<Invoice_config_data>();
        /// <summary>
        /// Returned as the failure message by SendInvoic while invoice_flag is false.
        /// </summary>
        private static string error_msg = string.Empty;
        /// <summary>
        /// Sent as serial_no by ExtendCallback and as tenant_id in the invoice and reversal
        /// requests.
        /// </summary>
        private static string serial_no = string.Empty;
        /// <summary>
        /// Base address joined with a path to form each of the three service endpoints used here.
        /// </summary>
        private static string host = "http://saas.invoice.example";
        private static Timer timer = null;

        /// <summary>
        /// 启动检查
        /// </summary>
        public static void Start()
        {
            // The config load runs on its own thread, so Start returns at once; SendInvoic calls
            // made before the load sets invoice_flag get the error_msg failure.
            new Thread(new ThreadStart(LoadInvoiceConfig)).Start();
        }

        /// <summary>
        /// Has the TimerCallback signature. For each config of type E it posts a signed request to
        /// the config endpoint and writes the outcome to the log; nothing is returned or stored.
        /// </summary>
        private static void ExtendCallback(object statte)
        {
            foreach (Invoice_config_data t in configs)
            {
                // invoice_type holds the enum's name or numeric text; Enum.Parse accepts either
                // and throws on any other value, and nothing in this method catches that.
                InvoiceType type = (InvoiceType)Enum.Parse(typeof(InvoiceType), t.invoice_type);
                if (type == InvoiceType.E)
                {
                    string post_url = host + "/api/ixdenex_saas/invoice/config";
                    Dictionary<string, object> Values = new Dictionary<string, object>();
                    Values.Add("serial_no", serial_no);
                    Values.Add("timestamp", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    Dictionary<string, object> header = new Dictionary<string, object>();
                    // This dictionary is sent under the key "body"; appid carries the numeric
                    // value of the invoice type.
                    header.Add("appid", (int)type);
                    header.Add("extend1", t.invoice_head_no);
                    // A fresh GUID on each call, so no two requests carry the same request_time.
                    header.Add("request_time", Guid.NewGuid().ToString());
                    Values.Add("body", header);
                    // sign is added as an empty value before the signing text is built, so the
                    // signed text holds "sign=" with nothing after it and the real signature
                    // replaces it afterwards.
                    Values.Add("sign", "");
                    string other = string.Empty;
                    // Keys are sorted before joining; with the four keys here the text reads
                    // body={json}&serial_no=...&sign=&timestamp=..., where only body is written as
                    // JSON and the rest use their plain string form.
                    var keyAll = Values.Keys.OrderBy(x => x);
                    foreach (string item in keyAll)
                    {
                        if (other != string.Empty)
                            other += "&";
                        if (item != "body")
                            other += string.Format("{0}={1}", item, Values[item]);
                        else
                            other += string.Format("{0}={1}", item, JsonTools.JavaObjectToJson(Values[item]));
                    }
                    string sign = TigerOpenRsaSha256Helper.Sign("YOUR_PRIVATE_KEY", other, null);
                    // The signature replaces the empty placeholder, so the posted JSON differs
                    // from the text that was signed only in this field.
                    Values["sign"] = sign;
                    string data = HttpHelper.JsonPostWebRequest(post_url, JsonTools.JavaObjectToJson(Values), System.Text.Encoding.UTF8, false);
                    if (string.IsNullOrEmpty(data) == true)
                    {
                        LogService.Logger.WriteTOBPLog("发票接口", "发票扩展log", "返回结果为空");
                        // Returns from the whole callback, so configs later in the list are not
                        // contacted on this run.
                        return;
                    }
                    else
                    {
                        var ret_data = JsonTools.JavaJsonToObject<Dictionary<string, object>>(data);
                        if (ret_data == null)
                        {
                            LogService.Logger.WriteTOBPLog("发票接口", "发票扩展log", "返回结果解析错误");
                            return;
                        }
                        else
                        {
                            string result = string.Empty;
                            string desc = string.Empty;
                            // Both keys are optional; a missing state leaves result empty and goes
                            // to the non-failure branch below.
                            if (ret_data.ContainsKey("state") == true)
                                result = ret_data["state"].ToString();
                            if (ret_data.ContainsKey("descrition") == true)
                            {
                                if (ret_data["descrition"] == null)
                                    desc = "";
                                else
                                    desc = ret_data["descrition"].ToString();
                            }
                            // A state of "41" is logged as failure; any other state, including
                            // none, logs the description or a fixed fallback text when the
                            // description is empty.
                            if (result == "41")
                                LogService.Logger.WriteTOBPLog("发票接口", "发票扩展log", "失败");
                            else
                            {
                                if (string.IsNullOrEmpty(desc) == true)
                                    desc = "FW_Invoice.dll";
                                LogService.Logger.WriteTOBPLog("发票接口", "发票扩展log", desc);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 发送发票请求
        /// </summary>
        /// <param name="flow_no">流水单号</param>
        /// <param name="amount">交易金额</param>
        /// <param name="body">发票数据(格式：商品编号\t原价\t实际价格\t数量\t金额[&lt;\n&gt;...])</param>
        /// <param name="par1">打印格式(41:TSPL 34~37:ESC)</param>
        /// <param name="branch_no">营业店</param>
        /// <param name="par2">相关号</param>
        /// <param name="par3">为0时红冲原发票</param>
        /// <returns>二维码图片</returns>
        public static W82RetInvoic SendInvoic(string branch_no, string flow_no, decimal amount, string body, string par1, string par2, string par3)
        {
            // A par3 of "0" marks a reversal of an earlier invoice, and it is routed to RedInvoic
            // after config selection.
            bool is_cash = string.IsNullOrEmpty(par3) == false && par3 == "0";
            if (invoice_flag == false)
                return new W82RetInvoic { State = false, Message = error_msg, QrImage = new byte[0], QrImageUrl = "" };
            else//添加店铺过滤功能
            {
                // No usable config means neither an exact branch match nor a "" default exists.
                // Then a reversal is reported as done (State true), since there is nothing to
                // reverse, while a new invoice fails with an empty message.
                if (configs == null || configs.Count == 0 || (configs.Exists(t => t.branch_no == branch_no) == false && configs.Exists(t => t.branch_no == "") == false))
                {
                    if (is_cash == true)
                        return new W82RetInvoic { State = true, Message = "", QrImage = new byte[0], QrImageUrl = "" };
                    else
                        return new W82RetInvoic { State = false, Message = "", QrImage = new byte[0], QrImageUrl = "" };
                }
            }
            // An exact branch match wins over the default. With entries for "001" and "", branch
            // "001" gets the first and branch "002" gets the second.
            var config = configs.Any(t=>t.branch_no==branch_no) ? configs.FirstOrDefault(t => t.branch_no == branch_no) : configs.FirstOrDefault(t => t.branch_no == "");
            try
            {
                if (is_cash == true)
                    return RedInvoic(config, flow_no);
                // Each non-empty line is one item with at least five tab-separated fields in this
                // order: item_no, source_price, real_price, qty, amount. A line with fewer fields
                // throws and ends in the catch below.
                string[] RowsStr = body.Split('\n');
                List<invoice_item> Rows = new List<invoice_item>();
                StringBuilder sb_item_no = new StringBuilder();
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();
                foreach (string item in RowsStr)
                {
                    if (string.IsNullOrEmpty(item) == false)
                    {
                        string[] ds = item.Split('\t');
                        Rows.Add(new invoice_item()
                        {
                            item_no = ds[0],
                            source_price = ds[1],
                            real_price = ds[2],
                            qty = ds[3],
                            amount = ds[4]
                        });
                        if (sb_item_no.Length > 0)
                            sb_item_no.Append(",");
                        // Each line gets its own parameter. For two lines "A\t10\t9\t2\t18" and
                        // "B\t5\t5\t1\t5" the IN list becomes "@item_no0,@item_no1", with values A
                        // and B, so item codes never enter the SQL text.
                        string param_name = "@item_no" + parameters.Count;
                        sb_item_no.Append(param_name);
                        parameters.Add(new SqlParameter(param_name, ds[0]));
                    }
                }
                // tax_rate is taken from class_rule.value when present, otherwise from the item
                // class rate. Items the query does not return keep null name, unit and tax fields.
                foreach (DataRow dr in GlobalHelper._Global.GetDBHelper().ExecuteDataSet(string.Format("select c.*,isnull(y.value,b.tax_rate) as tax_rate from commodity as c (nolock) left join item as i (nolock) on c.item_no=i.item_no left join item_class as b (nolock) on i.class_no=b.class_no left join class_rule as y(nolock) on i.sub_class_no=y.char01 where y.class_level=7 and c.item_no in ({0})", sb_item_no.ToString()), parameters.ToArray()).Tables[0].Rows)
                {
                    // Trimmed database codes are compared with untrimmed input codes, and FindAll
                    // fills every body line with that code, so an item sold on two lines gets its
                    // data on both.
                    foreach (invoice_item r in Rows.FindAll(t => t.item_no == dr["item_no"].ToString().Trim()))
                    {
                        r.item_size = dr["size"].ToString().Trim();
                        r.item_name = dr["item_name"].ToString().Trim();
                        r.item_tax_no = dr["item_tax_no"].ToString().Trim();
                        r.item_unit = dr["paper_source_type"].ToString().Trim();
                        r.tax = dr["tax_rate"].ToString().Trim();
                    }
                }
                // An empty tax classification code marks an item the lookup did not fill, or one
                // stored without a code; the call fails and names every such item.
                if (Rows.Any(t => string.IsNullOrEmpty(t.item_tax_no)))
                {
                    var item_nos = Rows.Where(t => string.IsNullOrEmpty(t.item_tax_no)).Select(t => t.item_no).ToArray();
                    string log = "商品(" + string.Join(",", item_nos) + ")未找到";
                    return new W82RetInvoic { State = false, Message = "商品信息查询失败\n" + log, QrImage = new byte[0], QrPrintData = new byte[0], QrImageUrl = "" };
                }
                // The value comes from the system option with that key, falling back to the given
                // default, and is sent only in the non-G request as link_expiry_day.
                string link_expiry_day = GlobalHelper._Global.GetSysOptionValue("FuPHost", "http://api.pay.example");
                var sign = string.Empty;
                // invoice_type is compared as the enum's numeric text here, so a config stored
                // with the name instead of the number skips this branch.
                if(config.invoice_type==((int)InvoiceType.G).ToString())
                {
                    // Settings passed to the external tool, including the certificate path and
                    // password from the config.
                    Dictionary<string, object> Values_1 = new Dictionary<string, object>();
                    Values_1.Add("appid", config.appid);
                    Values_1.Add("extend1", config.invoice_head_no);
                    Values_1.Add("extend2", config.invoice_head_name);
                    Values_1.Add("extend3", config.invoice_org_code);
                    Values_1.Add("extend4", config.cert_file_path);
                    Values_1.Add("extend5", config.cert_file_pwd);
                    Values_1.Add("order_no", flow_no);
                    Values_1.Add("amount", amount);
                    var startInfo = new ProcessStartInfo();
                    startInfo.FileName = @"Ixdenex.InvoiceG.exe";
                    startInfo.UseShellExecute = false;
                    startInfo.RedirectStandardInput = true;
                    startInfo.RedirectStandardOutput = true;
                    startInfo.RedirectStandardError = true;
                    startInfo.CreateNoWindow = true;
                    // Three tab-separated arguments: the type text, then the settings and the item
                    // rows, each as Base64 of UTF-8 JSON, so quotes and spaces in the JSON cannot
                    // split the command line.
                    startInfo.Arguments = config.invoice_type + "\t" + Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(Values_1))) + "\t" + Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(Rows)));
                    var p = new Process();
                    p.StartInfo = startInfo;
                    p.Start();
                    // Standard error is drained asynchronously and never read here; only standard
                    // output carries the result.
                    p.BeginErrorReadLine();
                    p.StandardInput.AutoFlush = true;
                    // Only the first line of standard output is used, and the rest is discarded.
                    // Both streams are read before WaitForExit so that a tool blocked on a full
                    // pipe cannot hang the wait.
                    sign = p.StandardOutput.ReadLine();
                    p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    p.Close();
                    // An output line that starts with the two-character prefix holds result_data
                    // JSON after the prefix. Any other line of three or more characters is the
                    // tool's error and goes back as the message. An empty line ends as "发票信息为空",
                    // and one or two characters go unchanged to the JSON parse below.
                    if (string.IsNullOrEmpty(sign) == false && sign.Length > 2)
                    {
                        if (sign.Substring(0, 2) == "供票")
                            sign = sign.Substring(2);
                        else
                            return new W82RetInvoic
                            {
                                State = false,
                                Message = string.Format("发票信息:{0}", sign),
                                QrImage = new byte[0],
                                QrPrintData = new byte[0],
                                QrImageUrl = ""
                            };
                    }
                }
                else
                {
                    // Type E also needs extend_url to be set, although only the check reads it in
                    // this method.
                    InvoiceType type = (InvoiceType)Enum.Parse(typeof(InvoiceType), config.invoice_type);
                    if (type == InvoiceType.E && string.IsNullOrEmpty(config.extend_url) == true)
                        return new W82RetInvoic { State = false, Message = "扩展客户配置文件没有正确配置", QrImage = new byte[0], QrPrintData = new byte[0], QrImageUrl = "" };

                    List<OpenInvoiceItem> items = new List<OpenInvoiceItem>();
                    foreach (invoice_item item in Rows)
                    {
                        items.Add(new OpenInvoiceItem
                        {
                            item_no = item.item_no,
                            item_name = item.item_name,
                            item_size = item.item_size,
                            item_tax_no = item.item_tax_no,
                            item_unit = item.item_unit,
                            qty = Convert.ToDecimal(item.qty).ToString("#,##0.00"),
                            amount = Convert.ToDecimal(item.amount).ToString("#,##0.00"),
                            real_price = Convert.ToDecimal(item.real_price).ToString("#,##0.00"),
                            tax = Convert.ToDecimal(item.tax).ToString("#,##0.00")
                        });
                    }
                    OpenInvoiceRequest request = new OpenInvoiceRequest
                    {
                        tenant_id = serial_no,
                        timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                        body = new OpenInvoiceBody
                        {
                            mch_invoice_no = config.invoice_head_no,
                            order_no = flow_no,
                            invoice_type = type,
                            amount = amount.ToString("#,##0.00"),
                            items = new List<OpenInvoiceItem>(),
                            link_expiry_day = link_expiry_day
                        }
                    };
                    request.body.items.AddRange(items);
                    // The request is turned into JSON and back into a dictionary, so the sorted
                    // keys and values in the signing text are the serialized field names and
                    // values, with body written back out as JSON.
                    var dic = JsonTools.JavaJsonToObject<Dictionary<string, object>>(JsonTools.JavaObjectToJson(request));
                    string data = string.Empty;
                    foreach (var item in dic.Keys.OrderBy(x => x))
                    {
                        if (string.IsNullOrEmpty(data) == false)
                            data = data + "&";
                        if (item != "body")
                            data += string.Format("{0}={1}", item, dic[item]);
                        else
                            data += string.Format("{0}={1}", item, JsonTools.JavaObjectToJson(dic[item]));
                    }
                    // Signs the sorted key=value text joined by "&" with RSA-SHA256; the signature
                    // is set on the request after the text is built, then the request is
                    // serialized again for posting.
                    request.sign = TigerOpenRsaSha256Helper.Sign("YOUR_PRIVATE_KEY", data, null);
                    string url = string.Concat(host, "/RestServices/IxdenexOpenService.svc/postInvoice");
                    string ret_json = HttpHelper.JsonPostWebRequest(url, JsonTools.JavaObjectToJson(request), System.Text.Encoding.UTF8, false);
                    // An empty reply only clears sign here; the parse just below then decides the
                    // outcome.
                    if (string.IsNullOrEmpty(ret_json) == true)
                        sign = string.Empty;
                    LogService.Logger.WriteTOBPLog("发票接口", "调用发票接口请求域名：", request.body.order_no + "返回为:" + ret_json);
                    var ret_dict = JsonTools.JavaJsonToObject<Dictionary<string, object>>(ret_json);
                    if (ret_dict == null)
                    {
                        Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("校对发票二维码错误", "解析二维码失败:" + ret_json);
                        return new W82RetInvoic { State = false, Message = "解析二维码失败", QrImage = new byte[0], QrPrintData = new byte[0], QrImageUrl = "" };
                    }
                    OpenState state = OpenState.Fail;
                    string result_code = string.Empty;
                    string descrition = string.Empty;
                    if (ret_dict.ContainsKey("state") == true)
                    {
                        // Enum.Parse takes a name or a number; a state value that matches no
                        // member throws and is reported by the catch as a send error.
                        string state_obj = ret_dict["state"].ToString();
                        if (state_obj != null)
                            state = (OpenState)Enum.Parse(typeof(OpenState), state_obj);
                    }
                    // On success the "result" field carries the QR code content.
                    if (ret_dict.ContainsKey("result") == true)
                    {
                        object result_obj = ret_dict["result"];
                        if (result_obj != null)
                            result_code = result_obj.ToString();
                    }
                    if (ret_dict.ContainsKey("descrition") == true)
                    {
                        descrition = ret_dict["descrition"].ToString();
                    }
                    // Only Success and Fail are handled. Any other state leaves sign
                    // empty, so the call ends with "发票信息为空".
                    switch (state)
                    {
                        case OpenState.Success://成功
                            // The QR content is wrapped in the same result_data JSON the external
                            // tool prints, so both routes go through one parse and render path
                            // below.
                            result_data result = new result_data();
                            result.qrcode = result_code;
                            result.invoicecode = "";
                            sign = JsonTools.ObjectToJson(result);
                            break;
                        case OpenState.Fail://请求错误
                            // The fallback text is the reversal-failure wording, also used on this
                            // invoice path.
                            if (string.IsNullOrEmpty(descrition))
                                descrition = "红冲发票失败";
                            return new W82RetInvoic { State = false, Message = descrition, QrImage = new byte[0], QrImageUrl = "" };
                    }
                }
                // Common tail for both routes: sign must be result_data JSON with a non-empty
                // qrcode.
                if (string.IsNullOrEmpty(sign) == false)
                {
                    result_data RetData = JsonTools.JavaJsonToObject<result_data>(sign);
                    if (RetData == null || string.IsNullOrEmpty(RetData.qrcode))
                    {
                        Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("校对发票二维码错误", "解析二维码失败:" + sign);
                        return new W82RetInvoic { State = false, Message = "解析二维码失败", QrImage = new byte[0], QrImageUrl = "" };
                    }
                    string code = "";
                    byte[] img = null;
                    Bitmap bmp = null;
                    // Builds the QR image as encoded bytes (img) and as a Bitmap (bmp); on failure
                    // code carries the error text returned to the caller.
                    if (BarCodeHelper.Create2BarCode(RetData.qrcode, ref code, ref img, ref bmp) == false)
                    {
                        Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("校对发票二维码错误", "生成二维码错误：" + sign + "\n" + code);
                        return new W82RetInvoic { State = false, Message = "生成二维码错误，" + code, QrImage = new byte[0], QrPrintData = new byte[0], QrImageUrl = RetData.qrcode };
                    }
                    else
                    {
                        // par1 picks the printer format: "41" TSPL, "34" to "37" ESC/POS bitmap
                        // variants; any other value returns only the image and QR text, with empty
                        // print data.
                        if(par1 == "41")
                        {
                            int width = 0, height = 0;
                            var tsplbmp = TSPLImage(bmp, out width, out height);
                            List<byte> data_1 = new List<byte>();
                            // TSPL data starts with the row width in bytes and the height in dots
                            // as four-digit text, e.g. a 200x200 image gives "0025" and "0200",
                            // then the packed rows.
                            data_1.AddRange(Encoding.GetEncoding("GBK").GetBytes(width.ToString().PadLeft(4, '0')));
                            data_1.AddRange(Encoding.GetEncoding("GBK").GetBytes(height.ToString().PadLeft(4, '0')));
                            data_1.AddRange(tsplbmp);
                            return new W82RetInvoic { State = true, Message = "", QrImage = img, QrPrintData = data_1.ToArray(), QrImageUrl = RetData.qrcode };
                        }
                        else if(par1 == "34")
                            return new W82RetInvoic { State = true, Message = "", QrImage = img, QrPrintData = Esc24Double(BarCodeHelper.Create2BarCode(RetData.qrcode)), QrImageUrl = RetData.qrcode };
                        else if (par1 == "35")
                            return new W82RetInvoic { State = true, Message = "", QrImage = img, QrPrintData = Esc24Simple(BarCodeHelper.Create2BarCode(RetData.qrcode)), QrImageUrl = RetData.qrcode };
                        else if (par1 == "36")
                            return new W82RetInvoic { State = true, Message = "", QrImage = img, QrPrintData = Esc8Double(BarCodeHelper.Create2BarCode(RetData.qrcode)), QrImageUrl = RetData.qrcode };
                        else if (par1 == "37")
                            return new W82RetInvoic { State = true, Message = "", QrImage = img, QrPrintData = Esc8Simple(BarCodeHelper.Create2BarCode(RetData.qrcode)), QrImageUrl = RetData.qrcode };
                        else
                        return new W82RetInvoic { State = true, Message = "", QrImage = img, QrPrintData = new byte[0], QrImageUrl = RetData.qrcode };
                    }
                }
                else
                {
                    // Reached when the external tool printed nothing, or when the service state
                    // was neither Success nor Fail.
                    return new W82RetInvoic { State = false, Message = "发票信息为空", QrImage = new byte[0], QrPrintData = new byte[0], QrImageUrl = "" };
                }
            }
            catch (Exception ex)
            {
                // Any exception in parsing, the database query, the external tool or the HTTP call
                // ends here as a failure whose message carries the exception text.
                LogService.Logger.WriteTOBPLog("发票接口", "发送发票指令错误：", ex.ToString());
                return new W82RetInvoic { State = false, Message = string.Format("发送发票指令错误{0}", ex.Message), QrImage = new byte[0], QrPrintData = new byte[0], QrImageUrl = "" };
            }
        }

        /// <summary>
        /// 红冲发票
        /// </summary>
        /// <param name="config">配置文件</param>
        /// <param name="flow_no">原小票号</param>
        /// <returns></returns>
        public static W82RetInvoic RedInvoic(Invoice_config_data config, string flow_no)
        {
            // G invoices cannot be reversed through the service; the check runs before Enum.Parse,
            // and this reply leaves the image fields unset.
            if (config.invoice_type == ((int)InvoiceType.G).ToString())
                return new W82RetInvoic { State = false, Message = "该发票类型不支持红冲" };
            InvoiceType type = (InvoiceType)Enum.Parse(typeof(InvoiceType), config.invoice_type);
            if (type == InvoiceType.E && string.IsNullOrEmpty(config.extend_url) == true)
                return new W82RetInvoic { State = false, Message = "扩展客户配置文件没有正确配置", QrImage = new byte[0], QrPrintData = new byte[0], QrImageUrl = "" };
            string post_url = string.Concat(host, "/RestServices/IxdenexOpenService.svc/redInvoice");
            string red_reason = "";
            // Type E sends red_reason "1"; every other type sends an empty reason.
            if (type == InvoiceType.E)
                red_reason = "1";
            var request = new RedInvoiceRequest
            {
                tenant_id = serial_no,
                timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                body = new RedInvoiceBody
                {
                    mch_invoice_no = config.invoice_head_no,
                    order_no = flow_no,
                    invoice_type = type,
                    red_reason = red_reason,
                }
            };
            // As in SendInvoic, the request goes to a dictionary through JSON so the sorted keys
            // match the serialized names before signing.
            var dic = JsonTools.JavaJsonToObject<Dictionary<string, object>>(JsonTools.JavaObjectToJson(request));

            string data = string.Empty;
            foreach (var item in dic.Keys.OrderBy(x => x))
            {
                if (data != string.Empty)
                    data = data + "&";
                if (item != "body")
                    data += string.Format("{0}={1}", item, dic[item]);
                else
                    data += string.Format("{0}={1}", item, JsonTools.JavaObjectToJson(dic[item]));
            }
            string sign = TigerOpenRsaSha256Helper.Sign("YOUR_PRIVATE_KEY", data, null);
            request.sign = sign;
            string txt = HttpHelper.JsonPostWebRequest(post_url, JsonTools.JavaObjectToJson(request), System.Text.Encoding.UTF8, false);
            LogService.Logger.WriteTOBPLog("发票接口", "调用发票红冲接口请求域名：", request.body.order_no + "返回为:" + txt);
            // An empty reply fails with only State and Message set; callers must not assume
            // QrImage or QrPrintData are present on this path.
            if (string.IsNullOrEmpty(txt))
                return new W82RetInvoic { State = false, Message = "红冲发票请求失败" };
            var ret_dict = JsonTools.JavaJsonToObject<Dictionary<string, object>>(txt);
            if (ret_dict == null)
            {
                LogService.Logger.WriteTOBPLog("发票接口", "解析红票二维码失败：", "解析红票二维码失败");
                return new W82RetInvoic { State = false, Message = "解析红票二维码失败", QrImage = new byte[0], QrPrintData = new byte[0], QrImageUrl = "" };
            }
            OpenState state = OpenState.Fail;
            string descrition = string.Empty;
            if (ret_dict.ContainsKey("state") == true)
            {
                var state_obj = ret_dict["state"].ToString();
                if (state_obj != null)
                    state = (OpenState)Enum.Parse(typeof(OpenState), state_obj.ToString());
            }
            if (ret_dict.ContainsKey("descrition") == true)
            {
                descrition = ret_dict["descrition"].ToString();
            }
            // A reversal returns no QR code; success passes the service description through as the
            // message.
            if (state == OpenState.Success)
                return new W82RetInvoic { State = true, Message = descrition, QrImage = new byte[0], QrImageUrl = "" };
            if (string.IsNullOrEmpty(descrition))
                descrition = "红冲发票失败";
            return new W82RetInvoic { State = false, Message = descrition, QrImage = new byte[0], QrImageUrl = "" };
        }

        /// <summary>
        /// 获取二维码打印指令
        /// </summary>
        /// <param name="data">二维码图片数据</param>
        /// <param name="par1">打印格式(41:TSPL 34~37:ESC)</param>
        /// <returns></returns>
        public static byte[] GetPrintCmd(byte[] data, string par1)
        {
            try
            {
                // The bytes must hold an encoded image that Bitmap can read; otherwise the
                // constructor throws and the catch returns an empty array.
                Bitmap bmp = new Bitmap(new MemoryStream(data));
                int width = 0, height = 0;
                byte[] Data;
                if (par1 == "41")
                {
                    byte[] tspl = TSPLImage(bmp, out width, out height);
                    List<byte> data_1 = new List<byte>();
                    data_1.AddRange(Encoding.GetEncoding("GBK").GetBytes(width.ToString().PadLeft(4, '0')));
                    data_1.AddRange(Encoding.GetEncoding("GBK").GetBytes(height.ToString().PadLeft(4, '0')));
                    data_1.AddRange(tspl);
                    Data = data_1.ToArray();
                }
                else if (par1 == "34")
                    Data = Esc24Double(bmp);
                else if (par1 == "35")
                    Data = Esc24Simple(bmp);
                else if (par1 == "36")
                    Data = Esc8Double(bmp);
                else if (par1 == "37")
                    Data = Esc8Simple(bmp);
                else
                {
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("获取小票打印格式错误：", par1);
                    Data = new byte[0];
                }
                return Data;
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("获取小票二维码错误：", ex.ToString());
                return new byte[0];
            }
        }

        /// <summary>
        /// 图片转ESC 24点双密度位图指令
        /// </summary>
        /// <param name="bmp"></param>
        /// <returns></returns>
        static byte[] Esc24Double(object bmp)
        {
            Bitmap image = (Bitmap)bmp;
            List<byte> shuju = new List<byte>();
            // These 16 characters are written before the first band. The same array is then
            // reused, with its first three entries zeroed, as the per-column bit buffer.
            string data = "0123456789abcdef";
            //打印图片前缓冲操作
            byte[] bytes = new byte[data.Length];
            for (int k = 0; k < data.Length; k++)
                bytes[k] = (byte)data[k];
            shuju.AddRange(bytes);
            bytes[0] = 0;
            bytes[1] = 0;
            bytes[2] = 0;

            byte[] bytes1 = new byte[] { 27, (byte)'*', 0, 0, 0 };
            bytes1[2] = 33;
            // Width is sent low byte first, e.g. 300 pixels gives nL 44 and nH 1.
            bytes1[3] = (byte)(image.Width % 256);//进行取余操作
            bytes1[4] = (byte)(image.Width / 256);//实际宽度

            // Height/24+1 bands always adds one more, so a 48-pixel image gives three bands and
            // the last one is all blank columns.
            for (int lines = 0; lines < image.Height / 24 + 1; lines++)
            {
                shuju.AddRange(bytes1);
                for (int x = 0; x < image.Width; x++)
                {
                    for (int i = 0; i < 24; i++)
                    {
                        // Rows past the image bottom are skipped and leave their bits clear.
                        if (lines * 24 + i >= image.Height)
                            continue;
                        Color c = image.GetPixel(x, lines * 24 + i);
                        // Only the red channel decides, and a dot prints only when red is exactly
                        // 0. Row i sets bit 128>>(i%8) of byte i/8, e.g. row 9 sets 64 in the
                        // second byte.
                        if (c.R == 0)
                            bytes[i / 8] += (byte)(128 >> i % 8);
                    }
                    // The three bytes are written and cleared for each column, so no bits carry
                    // over to the next column.
                    shuju.AddRange(new[] { bytes[0], bytes[1], bytes[2] });
                    bytes[0] = 0;
                    bytes[1] = 0;
                    bytes[2] = 0;
                }
                shuju.Add(10);//换新行操作
            }
            return shuju.ToArray();
        }

        /// <summary>
        /// 图片转ESC 24点单密度位图指令
        /// </summary>
        /// <param name="bmp"></param>
        /// <returns></returns>
        static byte[] Esc24Simple(object bmp)
        {
            Bitmap image = (Bitmap)bmp;
            List<byte> shuju = new List<byte>();
            string data = "0123456789abcdef";
            //打印图片前缓冲操作
            byte[] bytes = new byte[data.Length];
            for (int k = 0; k < data.Length; k++)
                bytes[k] = (byte)data[k];
            shuju.AddRange(bytes);
            bytes[0] = 0;
            bytes[1] = 0;
            bytes[2] = 0;

            byte[] bytes1 = new byte[] { 27, (byte)'*', 0, 0, 0 };
            bytes1[2] = 32;
            bytes1[3] = (byte)(image.Width % 256);//进行取余操作
            bytes1[4] = (byte)(image.Width / 256);//实际宽度

            // As in the double-density version, Height/24+1 adds a trailing band; e.g. 24 pixels
            // gives two bands.
            for (int lines = 0; lines < image.Height / 24 + 1; lines++)
            {
                shuju.AddRange(bytes1);
                for (int x = 0; x < image.Width; x++)
                {
                    for (int i = 0; i < 24; i++)
                    {
                        if (lines * 24 + i >= image.Height)
                            continue;
                        Color c = image.GetPixel(x, lines * 24 + i);
                        if (c.R == 0)
                            bytes[i / 8] += (byte)(128 >> i % 8);
                    }
                    shuju.AddRange(new[] { bytes[0], bytes[1], bytes[2] });
                    bytes[0] = 0;
                    bytes[1] = 0;
                    bytes[2] = 0;
                }
                shuju.Add(10);//换新行操作
            }
            return shuju.ToArray();
        }

        /// <summary>
        /// 图片转ESC 8点双密度位图指令
        /// </summary>
        /// <param name="bmp"></param>
        /// <returns></returns>
        static byte[] Esc8Double(object bmp)
        {
            Bitmap image = (Bitmap)bmp;
            List<byte> shuju = new List<byte>();
            string data = "0123456789abcdef";
            //打印图片前缓冲操作
            byte[] bytes = new byte[data.Length];
            for (int k = 0; k < data.Length; k++)
                bytes[k] = (byte)data[k];
            shuju.AddRange(bytes);
            bytes[0] = 0;
            bytes[1] = 0;
            bytes[2] = 0;

            byte[] bytes1 = new byte[] { 27, (byte)'*', 0, 0, 0 };
            bytes1[2] = 1;
            bytes1[3] = (byte)(image.Width % 256);//进行取余操作
            bytes1[4] = (byte)(image.Width / 256);//实际宽度

            // Rounds up to whole 8-dot bands, e.g. a height of 20 gives three bands, the last
            // holding four real rows.
            for (int lines = 0; lines < (image.Height + 7) / 8; lines++)
            {
                shuju.AddRange(bytes1);
                for (int x = 0; x < image.Width; x++)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        if (lines * 8 + i >= image.Height)
                            continue;
                        Color c = image.GetPixel(x, lines * 8 + i);
                        if (c.R == 0)
                            bytes[0] += (byte)(128 >> i);
                    }
                    shuju.Add(bytes[0]);
                    bytes[0] = 0;
                }
                shuju.Add(10);//换新行操作
            }
            return shuju.ToArray();
        }

        /// <summary>
        /// 图片转ESC 8点单密度位图指令
        /// </summary>
        /// <param name="bmp"></param>
        /// <returns></returns>
        static byte[] Esc8Simple(object bmp)
        {
            Bitmap image = (Bitmap)bmp;
            List<byte> shuju = new List<byte>();
            string data = "0123456789abcdef";
            //打印图片前缓冲操作
            byte[] bytes = new byte[data.Length];
            for (int k = 0; k < data.Length; k++)
                bytes[k] = (byte)data[k];
            shuju.AddRange(bytes);
            bytes[0] = 0;
            bytes[1] = 0;
            bytes[2] = 0;

            byte[] bytes1 = new byte[] { 27, (byte)'*', 0, 0, 0 };
            bytes1[2] = 0;
            bytes1[3] = (byte)(image.Width % 256);//进行取余操作
            bytes1[4] = (byte)(image.Width / 256);//实际宽度

            // Rounds height up to whole 8-dot bands with no extra blank band.
            for (int lines = 0; lines < (image.Height + 7) / 8; lines++)
            {
                shuju.AddRange(bytes1);
                for (int x = 0; x < image.Width; x++)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        if (lines * 8 + i >= image.Height)
                            continue;
                        Color c = image.GetPixel(x, lines * 8 + i);
                        if (c.R == 0)
                            bytes[0] += (byte)(128 >> i);
                    }
                    shuju.Add(bytes[0]);
                    bytes[0] = 0;
                }
                shuju.Add(10);//换新行操作
            }
            return shuju.ToArray();
        }

        /// <summary>
        /// 图片转TSPL格式数据
        /// </summary>
        /// <param name="bmp"></param>
        /// <returns></returns>
        static byte[] TSPLImage(object bmp, out int width, out int height)
        {
            List<byte> shuju = new List<byte>();
            height = ((Image)bmp).Height;
            // Integer division drops trailing pixels, e.g. a width of 100 gives 12 bytes and the
            // last 4 pixels of each row are not sent.
            width = ((Image)bmp).Width / 8;
            for (int i = 0; i < ((Image)bmp).Height; i++)
            {
                for (int j = 0; j < ((Image)bmp).Width / 8; j++)
                {
                    string b = "";
                    for (int n = 0; n < 8; n++)
                    {
                        // Builds an eight-character text of 0s and 1s, e.g. "11110000", which
                        // Convert.ToByte with base 2 turns into 240.
                        b = b + px2Byte(j * 8 + n, i, bmp);
                    }
                    shuju.Add(Convert.ToByte(b, 2));
                }
            }

            return shuju.ToArray();

        }

        /// <summary>
        /// TSPL：根据像素获得位值
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="bit"></param>
        /// <returns></returns>
        static byte px2Byte(int x, int y, object bit)
        {
            byte result;
            int color;
            if (x < ((Image)bit).Width && y < ((Image)bit).Height)
            {
                Color c = ((Bitmap)bit).GetPixel(x, y);

                // Luminance from weighted channels, e.g. pure red (255,0,0) gives 76, below 128,
                // so it counts as dark.
                color = (int)(0.299 * c.R + 0.587 * c.G + 0.114 * c.B);
                if (color >= 128)
                    result = 1;
                else
                    result = 0;
            }
            else
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// 发票返回数据
        /// </summary>
        public class result_data
        {
            /// <summary>
            /// 二维码
            /// </summary>
            public string qrcode { get; set; }

            /// <summary>
            /// 发票编号
            /// </summary>
            public string invoicecode { get; set; }
        }

        /// <summary>
        /// 发票请求数据
        /// </summary>
        private class invoice_item
        {
            /// <summary>
            /// 商品号/服务号
            /// </summary>
            public string item_no { get; set; }

            /// <summary>
            /// 商品名称
            /// </summary>
            public string item_name { get; set; }

            /// <summary>
            ///商品规格， 非必须
            /// </summary>
            public string item_size { get; set; }

            /// <summary>
            /// 原价
            /// </summary>
            public string source_price { get; set; }

            /// <summary>
            /// 实际价格
            /// </summary>
            public string real_price { get; set; }

            /// <summary>
            /// 销售数量
            /// </summary>
            public string qty { get; set; }

            /// <summary>
            /// 实际支付金额
            /// </summary>
            public string amount { get; set; }

            /// <summary>
            /// 税率
            /// </summary>
            public string tax { get; set; }

            /// <summary>
            /// 商品的税收分类编码
            /// </summary>
            public string item_tax_no { get; set; }

            /// <summary>
            /// 商品的计量单位
            /// </summary>
            public string item_unit { get; set; }
        }

        /// <summary>
        /// 服务器请求数据
        /// </summary>
        private class RegisterInfo
        {
            public string productNo { get; set; }

            public string encryptResult { get; set; }
        }
    }
}
