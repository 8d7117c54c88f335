/*
 * Queries the status of a refund order and reads the reply into a W82QueryResult, and also builds
 * new return order numbers. QueryRefundOrder builds sorted key=value request fields, signs them
 * with the shared secret key, posts them, logs the reply, then parses the reply's XML and checks
 * its signature. Only after that check does it map the status codes to a LesHuaPayState.
 * BuildReturnOrder takes its sequence number from the shared maxId counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Ixdenex.Alipay.Trade;
using Ixdenex.Global;
using Config = Ixdenex.MiddleWare.Service.BLL.LeShua.Config;

namespace Ixdenex.MiddleWare.Service.BLL.LeShua
{
    public partial class SubmitOrderAndPayHelper
    {
        /// <summary>
        /// 查询退款单
        /// </summary>
        public static W82QueryResult QueryRefundOrder(string branchNo,string sheet_no,string re_sheet_no)
        {
            try
            {
                // Request fields keyed by Config constants; Add throws if two constants share a
                // value, and that exception ends in the catch block below.
                var dit = new Dictionary<string, string>();
                dit.Add(Config.InfoType, Config.RefundsQueryRequest);
                dit.Add(Config.IntfVer, Config.IntfVerV322002);
                dit.Add(Config.AgentMerchantCode, branchNo);
                dit.Add(Config.OrigTradeOrderId, sheet_no);
                dit.Add(Config.OrigMerRefNo, re_sheet_no);
                // A fresh GUID with the dashes removed (32 hex characters) is sent in the
                // MerchantCode field on every call.
                dit.Add(Config.MerchantCode, Guid.NewGuid().ToString().Replace("-", ""));

                StringBuilder sb = new StringBuilder();
                // Keys are joined in default string order as key=value with &; for fields a=1 and
                // b=2 this gives "a=1&b=2".
                dit.Keys.OrderBy(r => r).ToList().ForEach((r)=>{
                    if(sb.Length>0)
                    {
                        sb.Append("&");
                    }
                    sb.Append(r + "=" + dit[r]);
                });
                // The signature covers the joined fields plus "&key=" and the secret, so
                // "a=1&b=2&key=S" is hashed and upper-cased; the secret itself is never appended
                // to the body sent.
                var sign = HashHelper.Sha1Sign(sb.ToString() + "&key=" + Config.SecretKey, false).ToUpper();
                sb.Append("&sign=").Append(sign);
                //第三方请求数据
                string result = string.Empty;
                HttpHelper.PostWebRequest(Config.NetWork + Config.API, sb.ToString(), Encoding.GetEncoding(Config.Charset), ref result, GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                // Called with true once the post returns, and with false in the catch block.
                SetDomainTest(true);
                if (string.IsNullOrEmpty(result))
                {
                    return new W82QueryResult
                    {
                        State = (int)LesHuaPayState.Failed2,
                        Desc = "乐刷交易查询接口 返回数据是一个空字符串！"
                    };
                }
                // This XML is built only for the log entry and holds the two order numbers
                // queried, so each logged reply can be matched to its request.
                var xml = "MerRespDataStruct=<MerRespDataStruct>" +                           
                          "<TradeOrderId>" + sheet_no + "</TradeOrderId>" +
                          "<MerRefundOrderNo>" + re_sheet_no + "</MerRefundOrderNo>" +

                          "</MerRespDataStruct>";
                Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog(xml, result);

                // The reply is parsed into a dictionary and re-signed the same way as the request.
                // Sign, MerRespDataStruct and TransStatus are left out of the string that is
                // hashed.
                var resultSortedDictionary = result.FromXml();
                sb = new StringBuilder();
                resultSortedDictionary.Keys.OrderBy(r => r).ToList().ForEach((r)=>{
                    if(r != "Sign" && r != "MerRespDataStruct" && r != "TransStatus")
                    {
                        if (sb.Length > 0)
                        {
                            sb.Append("&");
                        }
                        sb.Append(r + "=" + resultSortedDictionary[r]);
                    }
                });

                // The key is appended even when no fields remain, which gives "&key=secret".
                sb.Append("&key=").Append(Config.SecretKey);
                var sing = (HashHelper.Sha1Sign(sb.ToString(),false)).ToUpper();

                // A reply with no Sign is treated as an error, and its ReMsg text is returned as
                // the description.
                if (!resultSortedDictionary.ContainsKey("Sign"))
                {
                    return new W82QueryResult
                    {
                        State = (int)LesHuaPayState.Failed2,
                        Desc = resultSortedDictionary["ReMsg"].ToString()
                    };
                }

                // The comparison is case-sensitive against the upper-cased local hash, so any
                // mismatch is reported as a signature error.
                if (resultSortedDictionary["Sign"].ToString()!= sing)
                {
                    return new W82QueryResult
                    {
                        State = (int)LesHuaPayState.Failed2,
                        Desc = "验签错误！"
                    };
                }

                if (resultSortedDictionary.ContainsKey("TransStatus"))
                {
                    // TransStatus "99" counts as success at once, and RespCode is not read.
                    if (resultSortedDictionary["TransStatus"].ToString() == "99")
                    {
                        return new W82QueryResult
                        {
                            State = (int)LesHuaPayState.Success,
                            Code = resultSortedDictionary["TransStatus"].ToString(),
                            Desc = resultSortedDictionary.ContainsKey("RetMsg") ? resultSortedDictionary["RetMsg"].ToString() : resultSortedDictionary["ReMsg"].ToString()
                        };
                    }

                    // This branch is reached only when TransStatus is not "99" and ErrorCode is
                    // "99"; it also returns Success.
                    if (resultSortedDictionary.ContainsKey("ErrorCode") && resultSortedDictionary["ErrorCode"].ToString() == "99")
                    {
                        return new W82QueryResult
                        {
                            State = (int)LesHuaPayState.Success,
                            Code = resultSortedDictionary["ErrorCode"].ToString(),
                            Desc =(resultSortedDictionary.ContainsKey("ReMsg")? resultSortedDictionary["ReMsg"].ToString():"") +
                            (resultSortedDictionary.ContainsKey("RetMsg") ? resultSortedDictionary["RetMsg"].ToString() : "") +
                            resultSortedDictionary["ReMsg"].ToString()
                        };
                    }

                    // Every field that is present is copied, with missing keys becoming empty
                    // strings. Desc joins ErrorCode, RetMsg, ReMsg and ErrMsg in that order.
                    var d = new W82QueryResult
                    {
                        TradeNO = resultSortedDictionary.ContainsKey("TransId") ? resultSortedDictionary["TransId"].ToString() : "",
                        Code = resultSortedDictionary.ContainsKey("RespCode")?resultSortedDictionary["RespCode"].ToString():"",
                        Desc = (resultSortedDictionary.ContainsKey("ErrorCode") ? resultSortedDictionary["ErrorCode"].ToString() : "") +
                               (resultSortedDictionary.ContainsKey("RetMsg") ? resultSortedDictionary["RetMsg"].ToString() : "") +
                               (resultSortedDictionary.ContainsKey("ReMsg")?resultSortedDictionary["ReMsg"].ToString():"") +
                               (resultSortedDictionary.ContainsKey("ErrMsg")?resultSortedDictionary["ErrMsg"].ToString():""),
                        BuyerLogonID = resultSortedDictionary.ContainsKey("TransDetails") ? resultSortedDictionary["TransDetails"].ToString() : "",
                    };

                    // The state comes from RespCode alone. For example, RespCode "30904" gives
                    // Waitting, and a missing RespCode (empty Code) falls to Unknown.
                    switch (d.Code)
                    {
                        case "99":
                        case "30896":
                            d.State = (int)LesHuaPayState.Failed1;
                            break;
                        case "30904":
                        case "30911":
                            d.State = (int)LesHuaPayState.Waitting;
                            break;
                        case "98":
                        case "30912":
                        case "30910":
                            d.State = (int)LesHuaPayState.Success;
                            break;
                        default:
                            d.State = (int)LesHuaPayState.Unknown;
                            break;
                    }

                    return d;
                }
                // A signed reply with no TransStatus is a failure, and the raw reply is appended
                // to help with diagnosis.
                return new W82QueryResult
                {
                    State = (int)LesHuaPayState.Failed2,
                    Desc = "乐刷查询TransStatus为空！" + result
                };
            }
            catch (Exception e)
            {
                // Any exception from the request, the parsing or a missing dictionary key ends
                // here; it is logged in full and returned as Failed2 with its message.
                SetDomainTest(false);
                Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog("乐刷查询异常!" + e.ToString(), "");
                return new W82QueryResult
                {
                    State = (int)LesHuaPayState.Failed2,
                    Desc = e.Message
                };
            }
        }

        /// <summary>
        /// 构造返回单
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static string BuildReturnOrder(object sheetNo)
        {
            string id;
            // Interlocked.Increment keeps the counter atomic, so concurrent callers each get a
            // distinct value, up to the four-digit wrap below.
            id = Interlocked.Increment(ref maxId).ToString();
            if (id.Length > 4)
            {
                // Only the last four digits are kept, so 12345 becomes "2345". Numbers therefore
                // repeat every 10000 increments, and the timestamp is what tells them apart.
                id = id.Substring(id.Length - 4, 4);
            }
            else
            {
                // Short values are zero-padded, so 7 becomes "0007".
                id = id.PadLeft(4, '0');
            }
            // The result is HYKT, then the sheet number, then a 14-digit timestamp down to
            // hundredths of a second, then the 4-digit sequence.
            return string.Format("HYKT{0}{1}{2}", sheetNo, DateTime.Now.ToString("yyMMddHHmmssff"), id);
        }
    }
}
