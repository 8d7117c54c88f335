/*
 * Turns caret-separated item lists into platform-specific JSON arrays, checks payment sheet
 * numbers for orders and refunds, and exposes three HTTP endpoints for statistics, data
 * pass-through and VIP sales uploads. The four item parsers share one pattern: split the input on
 * '^' into segments, split each segment on '|', build one anonymous object per segment with at
 * least four fields, and serialize the list with Json.NET. They differ only in property names and
 * in how the third and fourth fields are converted. On a parse failure they log the raw input and
 * return an empty string, the same value they return when the input is skipped. The endpoints add
 * a wildcard CORS header, and EnsureSXMMInit must run before the SXMM interface can use
 * CheckFuncRegister as its registration checker.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Text;

using Newtonsoft.Json;

using Tiger.Utility;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Service.BLL;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.Service
{
    public partial class ObmeNiaService
    {
        #region AlipayHelpers
        /// <summary>
        /// 解析条目
        /// </summary>
        /// <param name="item_str"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetZFBItem(object item_str)
        {
            string destStr = "";
            string[] items;
            if (!dt.isnull(item_str))
            {
                // RemoveEmptyEntries drops the gaps between consecutive or trailing carets, so
                // "A|B|1|2^^" yields one segment, not three.
                items = dt.ToString(item_str).Split(new string[] { "^", "^" }, StringSplitOptions.RemoveEmptyEntries);

                List<object> data = new List<object>();
                string[] fields;
                try
                {
                    foreach (var item in items)
                    {
                        if (dt.isnull(item))
                        {
                            continue;
                        }
                        // Each item is name|title|qty|fee. A segment with fewer than four fields
                        // is skipped rather than rejected.
                        fields = item.Split(new string[] { "|", "|" }, StringSplitOptions.RemoveEmptyEntries);
                        if (fields.Length >= 4)
                        {
                            // Example: "A|Apple|2|3.5" becomes
                            // {"name":"A","title":"Apple","qty":2,"fee":3.5}; the fee stays a
                            // decimal in the payment's own unit.
                            data.Add(new
                            {
                                name = fields[0].ToString(),
                                title = fields[1].ToString(),
                                qty = dt.ToInt32(dt.ToDecimal(fields[2])),
                                fee = dt.ToDecimal(fields[3])
                            });
                        }
                    }
                    // With no usable segments the list is empty and the result is "[]", which
                    // differs from the "" returned for skipped input or an exception.
                    destStr = JsonConvert.SerializeObject(data);
                }
                catch (Exception ex)
                {
                    // Unlike the other parsers, this one writes the exception text to the log
                    // along with the raw input.
                    GlobalHelper.Logger.SaveLog("GetZFBItem", "错误字段值：" + item_str + Environment.NewLine + ex.ToString());
                    destStr = "";
                }
            }
            return destStr;
        }
        #endregion
        #region WechatHelpers
        /// <summary>
        /// 解析条目
        /// </summary>
        /// <param name="item_str"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetWXItem(object item_str)
        {
            string destStr = "";
            string[] items;
            // When dt.isnull(item_str) is true, no parsing happens and "" is returned.
            if (!dt.isnull(item_str))
            {
                items = dt.ToString(item_str).Split(new string[] { "^", "^" }, StringSplitOptions.RemoveEmptyEntries);

                List<object> data = new List<object>();
                string[] fields;
                try
                {
                    foreach (var item in items)
                    {
                        if (dt.isnull(item))
                        {
                            continue;
                        }
                        fields = item.Split(new string[] { "|", "|" }, StringSplitOptions.RemoveEmptyEntries);
                        if (fields.Length >= 4)
                        {
                            // Names lose '#', '@' and '"' characters, and the fee goes from the
                            // main unit to an integer count of hundredths.
                            data.Add(new
                            {
                                goods_id = fields[0].ToString(),
                                goods_name = fields[1].ToString().Replace("#", "").Replace("@", "").Replace("\"", ""),
                                goods_num = dt.ToInt32(dt.ToDecimal(fields[2])),
                                goods_fee = Convert.ToInt32(Math.Round(dt.ToDecimal(fields[3]) * 100, 0))
                            });
                        }
                    }
                    // A fee large enough that the scaled value exceeds Int32 makes Convert.ToInt32
                    // throw, and the whole list then becomes "".
                    destStr = JsonConvert.SerializeObject(data);
                }
                catch (Exception)
                {
                    GlobalHelper.Logger.SaveLog("GetZFBItem", "错误字段值：" + item_str);
                    destStr = "";
                }
            }
            return destStr;
        }
        #endregion
        #region DouyinHelpers
        /// <summary>
        /// 解析条目
        /// </summary>
        /// <param name="item_str"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetDouyinItem(object item_str)
        {
            string destStr = "";
            string[] items;
            if (!dt.isnull(item_str))
            {
                items = dt.ToString(item_str).Split(new string[] { "^", "^" }, StringSplitOptions.RemoveEmptyEntries);

                List<object> data = new List<object>();
                string[] fields;
                try
                {
                    foreach (var item in items)
                    {
                        if (dt.isnull(item))
                        {
                            continue;
                        }
                        fields = item.Split(new string[] { "|", "|" }, StringSplitOptions.RemoveEmptyEntries);
                        if (fields.Length >= 4)
                        {
                            // This parser keeps the quantity as a decimal, so "1.5" stays 1.5. It
                            // scales the price by 100 without rounding: 3.456 becomes 345.600.
                            data.Add(new
                            {
                                item_code = fields[0].ToString(),
                                item_name = fields[1].ToString().Replace("#", "").Replace("@", "").Replace("\"", ""),
                                record_num = dt.ToDecimal(fields[2]),
                                record_price = (dt.ToDecimal(fields[3]) * 100)
                            });
                        }
                    }
                    destStr = JsonConvert.SerializeObject(data);
                }
                catch (Exception)
                {
                    GlobalHelper.Logger.SaveLog("GetZFBItem", "错误字段值：" + item_str);
                    destStr = "";
                }
            }
            return destStr;
        }
        #endregion
        #region OtherHelpers

        /// <summary>
        /// 解析条目
        /// </summary>
        /// <param name="item_str"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetItem(object item_str)
        {
            /*
             匹配表达式：^(\w+\|\w+\|\w+\|\w+\^)+$ (可为空或多个)
             */
            string destStr = "";
            string[] items;
            if (!dt.isnull(item_str))
            {
                items = dt.ToString(item_str).Split(new string[] { "^", "^" }, StringSplitOptions.RemoveEmptyEntries);
                List<object> data = new List<object>();
                string[] fields;
                try
                {
                    foreach (var item in items)
                    {
                        if (dt.isnull(item))
                        {
                            continue;
                        }
                        fields = item.Split(new string[] { "|", "|" }, StringSplitOptions.RemoveEmptyEntries);// 1|1|1|1
                        if (fields.Length >= 4)
                        {
                            // Field order differs from the other parsers: the third field becomes
                            // fee and the fourth becomes qty. Example: "G1|Tea|12|3" gives
                            // {"goodsid":"G1","title":"Tea","fee":"12","qty":"3"}.
                            data.Add(new
                            {
                                goodsid = fields[0].ToString(),
                                title = fields[1].ToString().Replace("#", "").Replace("@", "").Replace("\"", ""),
                                fee = dt.ToInt32(dt.ToDecimal(fields[2])).ToString(),      //墨西哥等非精确几位金额都是整型
                                qty = fields[3]
                            });
                            
                        }
                    }
                    destStr = JsonConvert.SerializeObject(data);
                }
                catch (Exception)
                {
                    GlobalHelper.Logger.SaveLog("GetZFBItem", "错误字段值：" + item_str);
                    destStr = "";
                }
            }
            return destStr;
        }
        #endregion

        /// <summary>
        /// 按支付宝的规则检查面单号码的正确性
        /// </summary>
        /// <param name="is_order"></param>
        /// <param name="oldSheetNo"></param>
        /// <param name="newSheetNo"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckAlipayWechatSheetNo(bool is_order, string oldSheetNo, ref string newSheetNo, ref string message)
        {
            bool result = false;
            try
            {
                // IndexOf returns -1 when the character is absent, so this accepts the value only
                // if it contains '#' and has an '@' at index 21 or later.
                if (oldSheetNo.Contains("#") && oldSheetNo.IndexOf('@') > 20)
                {
                    // Values in these three marker formats are returned unchanged. The
                    // leading-character strip and the length limits below are skipped for them.
                    newSheetNo = oldSheetNo;
                    return true;
                }
                if (oldSheetNo.Contains("|") && oldSheetNo.IndexOf('^') > 20)
                {
                    newSheetNo = oldSheetNo;
                    return true;
                }
                // Only the first '*' counts, so "*" followed by more text fails here even if a
                // later '*' sits past index 20.
                if (oldSheetNo.Contains("*") && oldSheetNo.IndexOf('*') > 20)
                {
                    newSheetNo = oldSheetNo;
                    return true;
                }

                // Every other value loses its first character. An empty oldSheetNo makes Substring
                // throw, and a null one already throws at Contains. Both land in the catch and
                // yield the generic invalid message.
                newSheetNo = oldSheetNo.Substring(1);
                if (dt.isnull(newSheetNo))
                {
                    // newSheetNo has already been overwritten with the stripped value, so the
                    // caller sees it even on this failure path.
                    message = is_order ? "【Config1251】订单支付面单无效" : "【Config1250】退款的支付单号无效";
                    return false;
                }

                if (!is_order)
                {
                    // Refund limit: after the strip, more than 25 characters with none of the
                    // marker characters is rejected. Example: "R" plus 26 digits leaves 26
                    // characters and fails, while "R" plus 25 digits passes.
                    if (newSheetNo.Length > 25
                        && !newSheetNo.Contains("|")
                        && !newSheetNo.Contains("*")
                        && !newSheetNo.Contains("@")
                        && !newSheetNo.Contains("#"))
                    {
                        LogHelper.SaveLog("退款单号长度超长", newSheetNo);
                        message = "【Config1250】退款的支付单号长度无效";
                        return false;
                    }
                }
                else if (newSheetNo.Length > 35)
                {
                    LogHelper.SaveLog("支付面单长度超长", newSheetNo);
                    message = "【Config1251】订单支付面单长度无效";
                    return false;
                }
                // message is only assigned on failure paths, so on success it keeps whatever the
                // caller passed in.
                result = true;
            }
            catch (Exception ex)
            {
                LogHelper.SaveLog("CheckAlipayWechatSheetNo", "检查三方面单号错误" + ex.ToString());
                message = is_order ? "【Config1251】订单支付面单无效" : "【Config1250】退款的支付单号无效";
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 获取大屏统计数据
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "largescreen?param={param}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Stream GetLargeScreenData(string param)
        {
            // Both headers are set before the try, so the error response below also carries the
            // CORS header and the JSON content type.
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Origin", "*");
            WebOperationContext.Current.OutgoingResponse.ContentType = "application/json;charset=utf-8";
            try
            {
                // Returning a Stream makes WCF send these bytes as the raw body instead of
                // serializing the string again.
                return new MemoryStream(Encoding.UTF8.GetBytes(OtherUtility.LargeScreenHelper.GetData(param)));
            }
            catch (Exception ex)
            {
                LogHelper.SaveLog("GetLargeScreenData", ex.ToString());
                // Failures still produce a normal response, with a body such as
                // {"result":false,"message":"..."} rather than an HTTP error status.
                return new MemoryStream(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new
                {
                    result = false,
                    message = ex.Message
                })));
            }
        }

        /// <summary>
        /// Accepts a POST body that ParseQueryString turns into key/value pairs and reads its
        /// "data" entry.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "DsfData", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DsfResult DsfGetData(Stream stream)
        {
            try
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Origin", "*");
                NameValueCollection _param = ParseQueryString(stream);
                // A body without a "data" key is passed on as an empty string rather than
                // rejected.
                var str = _param.AllKeys.Contains("data") ? _param["data"] : "";
                return DsfResult.ToDsfResult_Ok(str);
            }
            catch (Exception ex)
            {
                LogHelper.SaveLog("DsfGetData", "向大数据获取数据发送错误:" + ex.ToString());
                // Exceptions are reported inside a DsfResult with ok set to false, so callers
                // check ok rather than the HTTP status.
                return new DsfResult() { ok = false, msg = "获取数据错误:" + ex.Message };
            }
        }

        /// <summary>
        /// 上传vip数据信息
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "UploadVipSaleData", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string UploadVipSaleData(Stream stream)
        {
            // body is declared outside the try so the catch block can include the submitted
            // payload in the error log.
            string body = "";
            try
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Origin", "*");
                NameValueCollection _param = ParseQueryString(stream);
                // A missing "body" key passes an empty string to SaveVipSaleData rather than
                // failing here.
                body = _param.AllKeys.Contains("body") ? _param["body"] : "";
                return JsonConvert.SerializeObject(SaveVipSaleData(body));
            }
            catch (Exception ex)
            {
                LogHelper.SaveErrorLog("上传vip数据失败:" + body, ex.ToString());
                // The error reply uses the same ok/msg shape as DsfResult, serialized by hand.
                return JsonConvert.SerializeObject(new { ok = false, msg = ex.Message });
            }
        }

        /// <summary>
        /// json转换为Stream
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Stream JsonStream(object data)
        {
            // A string is taken as ready-made JSON and encoded as-is. Serializing it would wrap it
            // in quotes and escape it.
            if (data is string)
            {
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes(data.ToString()));
            }
            else
            {
                // Any other value, null included, goes through Json.NET, so null becomes the text
                // "null".
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(data)));
            }
        }

        /// <summary>
        /// 检查功能是否注册
        /// </summary>
        /// <param name="func"></param>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckFuncRegister(string func, string branchNo)
        {
            // Its (string, string) to bool shape is what lets EnsureSXMMInit assign it as a method
            // group.
            return LicenseHelper.CheckBranchRegister(func,branchNo);
        }
        /// <summary>
        /// 确保初始化了SXMM
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool EnsureSXMMInit()
        {
            // For any other product type the checker is left untouched and false tells the caller
            // SXMM is not in use.
            if(GlobalHelper._Global._MiddleWareArgs.ProductType != Tiger.Utility.Product.ProductType.ShouXinMarket)
            {
                return false;
            }
            // The checker is installed only when none is set yet, so repeated calls, or a checker
            // assigned elsewhere first, keep the existing delegate.
            if(Ixdenex.MiddleWare.Business.TigerV61.SXMMInterface.RegisterChecker == null)
            {
                Ixdenex.MiddleWare.Business.TigerV61.SXMMInterface.RegisterChecker = CheckFuncRegister;
            }
            // True means the product is ShouXinMarket and a checker is in place, whether installed
            // now or earlier.
            return true;
        }
    }
}
