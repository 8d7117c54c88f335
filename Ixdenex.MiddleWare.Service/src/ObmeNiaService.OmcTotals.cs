/*
 * Exposes a set of WCF web endpoints that return JSON strings: store-monitoring totals, a price
 * display list, an item lookup and a POST that forwards a body to a payment helper. Every endpoint
 * first adds an Access-Control-Allow-Origin header so browser pages on other origins can read the
 * reply. Most of the GET endpoints refuse an empty identity, then turn date_period into a
 * DateRange with CalcDateRnage and hand its start and end to a static MonitoerHelper method. That
 * method's result is serialized with Json.NET and returned as the response body. Exceptions are
 * logged and answered with a failed MonitoerResult, or with a W82RetMsg for the POST, instead of a
 * fault.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.Web;
using System.Xml.Serialization;
using Newtonsoft.Json;
using System.IO;
using Ixdenex.MiddleWare.Service.BLL;
using Ixdenex.MiddleWare.Service.BLL.Monitoer;
using WCF_ExceptionHandler = Ixdenex.MiddleWare.Service.BLL.WCF_ExceptionHandler;
using System.Web.Services.Protocols;
using RalriTix.Client.Model;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Models.MonitoerInfo;
using Tiger.NewHandler;
using TelroVo.Service;
using System.Data.SqlClient;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.Service
{
    public partial class ObmeNiaService
    {
        #region 销售数据&content-type;charset=GB2312;
        /// <summary>
        /// 门店异常提醒-会员数据-作废
        /// </summary>
        /// <param name="type"></param>
        /// <param name="date_period"></param>
        /// <param name="branch_no"></param>
        /// <param name="branch_list"></param>
        /// <param name="identity"></param>
        /// <returns></returns>
        [OperationContract, WebGet(
                   UriTemplate = "/get_omc_yh_total?type={type}&date_period={date_period}&branch_no={branch_no}&branch_list={branch_list}&identity={identity}",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   ResponseFormat = WebMessageFormat.Json)]
        public string get_omc_yh_total(string type, string date_period, string branch_no, string branch_list, string identity)
        {
            // The header goes on the outgoing response before any work, so it is present on
            // success, identity-refusal and error replies alike.
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Origin", "*");
            try
            {
                // The range is only computed once the identity has passed, so it stays null on the
                // refusal path, which returns before using it.
                DateRange range = null;
                // Only an exactly empty identity is refused here; any other value, including
                // whitespace, goes on to the date calculation.
                if (identity != "")
                {
                    range = CalcDateRnage(date_period);
                }
                else
                {
                    // CurrentNo = -1 marks the identity refusal, while the exception reply below
                    // leaves CurrentNo unset, so callers can tell the two failures apart by that
                    // field as well as by Msg.
                    MonitoerResult result = new MonitoerResult()
                    {
                        Result = false,
                        CurrentNo = -1,
                        Msg = "身份无效"
                    };

                    return JsonConvert.SerializeObject(result);
                }

                // Start and End are nullable; if CalcDateRnage leaves either unset, .Value throws
                // InvalidOperationException, which the catch turns into the generic failure reply.
                return JsonConvert.SerializeObject(MonitoerHelper.GetGuestTotal(type, range.Start.Value, range.End.Value, branch_no, branch_list));
            }
            catch (Exception ex)
            {
                //记录日志。。。
                Ixdenex.Global.Method.Log(("异常记录：MonitoerHelper-" + "get_omc_yh_total" + " "), ("请求异常：Request异常， " + ex.ToString()));
                // The exception text goes only to the log; the caller gets the fixed message, so
                // details of the failure are not sent back in the response.
                MonitoerResult result = new MonitoerResult()
                {
                    Result = false,
                    Msg = "请求异常"
                };

                return JsonConvert.SerializeObject(result);
            }
        }

        /// <summary>
        /// 门店异常提醒-延保次数-作废
        /// </summary>
        /// <param name="type"></param>
        /// <param name="date_period"></param>
        /// <param name="branch_no"></param>
        /// <param name="branch_list"></param>
        /// <param name="identity"></param>
        /// <returns></returns>
        [OperationContract, WebGet(
                   UriTemplate = "/get_omc_ps_total?type={type}&date_period={date_period}&branch_no={branch_no}&branch_list={branch_list}&identity={identity}",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   ResponseFormat = WebMessageFormat.Json)]
        public string get_omc_ps_total(string type, string date_period, string branch_no, string branch_list, string identity)
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Origin", "*");
            try
            {
                // Same flow as get_omc_yh_total: identity check, date range, helper call, JSON
                // reply; only the helper differs.
                DateRange range = null;
                if (identity != "")
                {
                    range = CalcDateRnage(date_period);
                }
                else
                {
                    MonitoerResult result = new MonitoerResult()
                    {
                        Result = false,
                        CurrentNo = -1,
                        Msg = "身份无效"
                    };

                    return JsonConvert.SerializeObject(result);
                }

                // GetPSTotal receives the full DateTime values, so any time of day carried by the
                // range reaches the helper unchanged.
                return JsonConvert.SerializeObject(MonitoerHelper.GetPSTotal(type, range.Start.Value, range.End.Value, branch_no, branch_list));
            }
            catch (Exception ex)
            {
                //记录日志。。。
                Ixdenex.Global.Method.Log(("异常记录：MonitoerHelper-" + "get_omc_ps_total" + " "), ("请求异常：Request异常， " + ex.ToString()));
                MonitoerResult result = new MonitoerResult()
                {
                    Result = false,
                    Msg = "请求异常"
                };

                return JsonConvert.SerializeObject(result);
            }
        }

        /// <summary>
        /// 延保金额
        /// </summary>
        /// <param name="type"></param>
        /// <param name="date_period"></param>
        /// <param name="branch_no"></param>
        /// <param name="branch_list"></param>
        /// <param name="identity"></param>
        /// <returns></returns>
        [OperationContract, WebGet(
                   UriTemplate = "/get_omc_ps_amount_total?type={type}&date_period={date_period}&branch_no={branch_no}&branch_list={branch_list}&identity={identity}",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   ResponseFormat = WebMessageFormat.Json)]
        public string get_omc_ps_amount_total(string type, string date_period, string branch_no, string branch_list, string identity)
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Origin", "*");
            try
            {
                // Same identity and date handling as the two endpoints above, feeding the amount
                // variant of the helper.
                DateRange range = null;
                if (identity != "")
                {
                    range = CalcDateRnage(date_period);
                }
                else
                {
                    MonitoerResult result = new MonitoerResult()
                    {
                        Result = false,
                        CurrentNo = -1,
                        Msg = "身份无效"
                    };

                    return JsonConvert.SerializeObject(result);
                }

                // The helper's return object is serialized as-is; its shape defines the JSON the
                // client sees for this endpoint.
                return JsonConvert.SerializeObject(MonitoerHelper.GetPSAmountTotal(type, range.Start.Value, range.End.Value, branch_no, branch_list));
            }
            catch (Exception ex)
            {
                //记录日志。。。
                Ixdenex.Global.Method.Log(("异常记录：MonitoerHelper-" + "get_omc_ps_amount_total" + " "), ("请求异常：Request异常， " + ex.ToString()));
                MonitoerResult result = new MonitoerResult()
                {
                    Result = false,
                    Msg = "请求异常"
                };

                return JsonConvert.SerializeObject(result);
            }
        }

        /// <summary>
        /// 门店异常提醒-获取销售金额-作废 
        /// </summary>
        /// <param name="type"></param>
        /// <param name="date_period"></param>
        /// <param name="branch_no"></param>
        /// <param name="branch_list"></param>
        /// <param name="identity"></param>
        /// <returns></returns>
        [OperationContract, WebGet(
                   UriTemplate = "/get_omc_sale_amt_total?type={type}&date_period={date_period}&branch_no={branch_no}&branch_list={branch_list}&identity={identity}&oper_id={oper_id}&discount={discount}",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   ResponseFormat = WebMessageFormat.Json)]
        public string get_omc_sale_amt_total(string type, string date_period, string branch_no, string branch_list, string identity, string oper_id, int discount = 0)
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Origin", "*");
            try
            {
                // A missing or blank operator id is replaced with "*" before it reaches the
                // helper, so the helper never receives null or whitespace for oper_id.
                if (string.IsNullOrWhiteSpace(oper_id))
                {
                    oper_id = "*";
                }
                // Unlike its neighbours, this endpoint has no identity check: identity is bound
                // from the query string but never read, and the date range is computed straight
                // away.
                DateRange range = CalcDateRnage(date_period);

                // discount is an int query value with a default of 0; it and the normalized
                // oper_id are passed through untouched alongside the range and branch filters.
                return JsonConvert.SerializeObject(MonitoerHelper.GetSaleAmtTotal(type, range.Start.Value, range.End.Value, branch_no, branch_list, oper_id, discount));
            }
            catch (Exception ex)
            {
                //记录日志。。。
                Ixdenex.Global.Method.Log(("异常记录：MonitoerHelper-" + "get_omc_sale_amt_total" + " "), ("请求异常：Request异常， " + ex.ToString()));
                MonitoerResult result = new MonitoerResult()
                {
                    Result = false,
                    Msg = "请求异常"
                };

                return JsonConvert.SerializeObject(result);
            }
        }

        /// <summary>
        /// 门店异常提醒-会员办卡量-作废 
        /// </summary>
        /// <param name="type"></param>
        /// <param name="date_period"></param>
        /// <param name="branch_no"></param>
        /// <param name="branch_list"></param>
        /// <param name="identity"></param>
        /// <returns></returns>
        [OperationContract, WebGet(
                   UriTemplate = "/get_omc_vip_count?type={type}&date_period={date_period}&branch_no={branch_no}&branch_list={branch_list}&identity={identity}",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   ResponseFormat = WebMessageFormat.Json)]
        public string get_omc_vip_count(string type, string date_period, string branch_no, string branch_list, string identity)
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Origin", "*");
            try
            {
                // Same identity refusal as the other monitoring endpoints; only the date
                // formatting passed to the helper differs.
                DateRange range = null;
                if (identity != "")
                {
                    range = CalcDateRnage(date_period);
                }
                else
                {
                    MonitoerResult result = new MonitoerResult()
                    {
                        Result = false,
                        CurrentNo = -1,
                        Msg = "身份无效"
                    };

                    return JsonConvert.SerializeObject(result);
                }

                // Here the dates are formatted as "yyyy-MM-dd" strings, so any time-of-day part of
                // the range is dropped and the helper receives only the calendar day of each end.
                return JsonConvert.SerializeObject(MonitoerHelper.GetAddVipCount(type, range.Start.Value.ToString("yyyy-MM-dd"), range.End.Value.ToString("yyyy-MM-dd"), branch_no, branch_list));
            }
            catch (Exception ex)
            {
                //记录日志。。。
                Ixdenex.Global.Method.Log(("异常记录：MonitoerHelper-" + "get_omc_vip_count" + " "), ("请求异常：Request异常， " + ex.ToString()));
                MonitoerResult result = new MonitoerResult()
                {
                    Result = false,
                    Msg = "请求异常"
                };

                return JsonConvert.SerializeObject(result);
            }
        }
        /// <summary>
        /// 门店异常提醒-销售数量-作废
        /// </summary>
        /// <param name="type"></param>
        /// <param name="date_period"></param>
        /// <param name="branch_no"></param>
        /// <param name="branch_list"></param>
        /// <param name="identity"></param>
        /// <returns></returns>
        [OperationContract, WebGet(
                   UriTemplate = "/get_omc_sale_item_total?type={type}&date_period={date_period}&branch_no={branch_no}&branch_list={branch_list}&identity={identity}",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   ResponseFormat = WebMessageFormat.Json)]
        public string get_omc_sale_item_total(string type, string date_period, string branch_no, string branch_list, string identity)
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Origin", "*");
            try
            {
                // Identity check and date range are handled exactly as in get_omc_vip_count.
                DateRange range = null;
                if (identity != "")
                {
                    range = CalcDateRnage(date_period);
                }
                else
                {
                    MonitoerResult result = new MonitoerResult()
                    {
                        Result = false,
                        CurrentNo = -1,
                        Msg = "身份无效"
                    };

                    return JsonConvert.SerializeObject(result);
                }

                // Dates go to the helper as day-only strings, the same as in get_omc_vip_count;
                // the ranking itself is produced inside GetSaleItemTotalTop10.
                return JsonConvert.SerializeObject(MonitoerHelper.GetSaleItemTotalTop10(type, range.Start.Value.ToString("yyyy-MM-dd"), range.End.Value.ToString("yyyy-MM-dd"), branch_no, branch_list));
            }
            catch (Exception ex)
            {
                //记录日志。。。
                Ixdenex.Global.Method.Log(("异常记录：MonitoerHelper-" + "get_omc_sale_item_total" + " "), ("请求异常：Request异常， " + ex.ToString()));
                MonitoerResult result = new MonitoerResult()
                {
                    Result = false,
                    Msg = "请求异常"
                };

                return JsonConvert.SerializeObject(result);
            }
        }

        /// <summary>
        /// 门店异常提醒-销售量排行-作废
        /// </summary>
        /// <param name="type"></param>
        /// <param name="date_period"></param>
        /// <param name="branch_no"></param>
        /// <param name="branch_list"></param>
        /// <param name="identity"></param>
        /// <returns></returns>
        [OperationContract, WebGet(
                   UriTemplate = "/get_omc_sale_cls_total?type={type}&date_period={date_period}&branch_no={branch_no}&branch_list={branch_list}&identity={identity}",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   ResponseFormat = WebMessageFormat.Json)]
        public string get_omc_sale_cls_total(string type, string date_period, string branch_no, string branch_list, string identity)
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Origin", "*");
            try
            {
                // Same identity and date handling as get_omc_sale_item_total.
                DateRange range = null;
                if (identity != "")
                {
                    range = CalcDateRnage(date_period);
                }
                else
                {
                    MonitoerResult result = new MonitoerResult()
                    {
                        Result = false,
                        CurrentNo = -1,
                        Msg = "身份无效"
                    };

                    return JsonConvert.SerializeObject(result);
                }

                // Mirrors the item ranking above but calls the class-level helper; both receive
                // day-only date strings.
                return JsonConvert.SerializeObject(MonitoerHelper.GetSaleClsTotalTop10(type, range.Start.Value.ToString("yyyy-MM-dd"), range.End.Value.ToString("yyyy-MM-dd"), branch_no, branch_list));
            }
            catch (Exception ex)
            {
                //记录日志。。。
                Ixdenex.Global.Method.Log(("异常记录：MonitoerHelper-" + "get_omc_sale_cls_total" + " "), ("请求异常：Request异常， " + ex.ToString()));
                MonitoerResult result = new MonitoerResult()
                {
                    Result = false,
                    Msg = "请求异常"
                };

                return JsonConvert.SerializeObject(result);
            }
        }
        #endregion

        #region 价格调整
        /// <summary>
        /// 门店异常提醒-订货价调整-作废
        /// </summary>
        /// <param name="template_no"></param>
        /// <param name="page"></param>
        /// <param name="pagesize"></param>
        /// <param name="branch_no"></param>
        /// <param name="display_spec_price"></param>
        /// <param name="identity"></param>
        /// <returns></returns>
        [OperationContract, WebGet(
                   UriTemplate = "/get_omc_price_show?template_no={template_no}&page={page}&pagesize={pagesize}&branch_no={branch_no}&display_spec_price={display_spec_price}&identity={identity}",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   ResponseFormat = WebMessageFormat.Json)]
        public string get_omc_price_show(int template_no, int page, int pagesize, string branch_no, string display_spec_price, string identity)
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Origin", "*");
            try
            {
                // No date range is involved here: paging and template values are bound as ints
                // from the query string and passed directly once the identity is non-empty.
                if (identity != "")
                {
                    // page, pagesize and display_spec_price are forwarded without range checks, so
                    // their meaning and any limits are decided by GetPriceShow.
                    return JsonConvert.SerializeObject(MonitoerHelper.GetPriceShow(template_no, page, pagesize, branch_no, display_spec_price));
                }
                else
                {
                    // The refusal reply matches the other endpoints, with CurrentNo = -1 and the
                    // same message.
                    MonitoerResult result = new MonitoerResult()
                    {
                        Result = false,
                        CurrentNo = -1,
                        Msg = "身份无效"
                    };

                    return JsonConvert.SerializeObject(result);
                }
            }
            catch (Exception ex)
            {
                //记录日志。。。
                Ixdenex.Global.Method.Log(("异常记录：MonitoerHelper-" + "get_omc_price_show" + " "), ("请求异常：Request异常， " + ex.ToString()));
                MonitoerResult result = new MonitoerResult()
                {
                    Result = false,
                    Msg = "请求异常"
                };

                return JsonConvert.SerializeObject(result);
            }
        }
        #endregion

        #region 客情查询
        /// <summary>
        /// Looks up one item by item_no with no identity check; RequestFormat has no effect on a
        /// GET, since the only input comes from the query string.
        /// </summary>
        [OperationContract, WebGet(
                   UriTemplate = "/GetCustomerQueryItemInfo?item_no={item_no}",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json)]
        public string GetCustomerQueryItemInfo(string item_no)
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Origin", "*");
            try
            {
                // item_no is passed through as read from the query string, with no blank check
                // first.
                return JsonConvert.SerializeObject(CustomerQueryItemHeper.GetCustomerQueryItemInfo(item_no));
            }
            catch (Exception e)
            {
                // Unlike the other handlers, this catch does not log; the message built by
                // ExceptionHandler.GetExceptionMessage from the exception is what goes back to the
                // caller in Msg.
                MonitoerResult result = new MonitoerResult()
                {
                    Result = false,
                    Msg = ExceptionHandler.GetExceptionMessage(e)
                };

                return JsonConvert.SerializeObject(result);
            }
        }
        #endregion


        #region 联保修付费
        [OperationContract, WebInvoke(
                   UriTemplate = "SendovoparkData",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json,
                   Method = "POST")]
        public string SendovoparkData(System.IO.Stream stream)
        {
            // The whole body, including the header write, sits inside the try, so a failure at any
            // step is logged and answered with the W82RetMsg below.
            try
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Origin", "*");
                // The raw request stream is read and parsed by GetDataFromParams; its result is
                // only used through ToString, so whatever it returns must stringify to the JSON
                // text expected next.
                object obj = GetDataFromParams(stream);
                string session = "";
                string hash = "";
                // ConvertJson returns object and the result is cast to string; if the conversion
                // yields anything else, the cast throws InvalidCastException and the catch handles
                // it.
                string data = (string)TigerService.JsonHelper.ConvertJson(obj.ToString());
                // session and hash are sent empty, so only the converted body carries request data
                // into UnionPayHelper.payHander, whose result is serialized as the reply.
                return JsonConvert.SerializeObject(UnionPayHelper.payHander(session, hash, data));
            }
            catch (Exception e)
            {
                // The full exception text is logged under the endpoint name before the fixed reply
                // is built.
                Ixdenex.Global.Method.Log("SendovoparkData", "请求异常：" + e.ToString());
                // This endpoint replies with a W82RetMsg (State/Msg) rather than a MonitoerResult,
                // so clients must read State, not Result, to detect failure here.
                return JsonConvert.SerializeObject(new W82RetMsg { State = false, Msg = "401;请求失败" });
            }
        }
        #endregion
    }
}
