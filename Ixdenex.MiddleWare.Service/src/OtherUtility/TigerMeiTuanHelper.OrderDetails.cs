/*
 * Fetches a delivery-platform order, or its refund records, over HTTP and turns each into a
 * W82CoBigBuySheet made of a master, detail lines and one pay record. The JSON response is parsed
 * into dictionaries, and each SKU is mapped to a local product id with a scalar database query;
 * SKUs that do not map are logged and dropped. GetOrderDetails builds a sheet only for order
 * status 8 and otherwise reports the outcome through its ref status argument.
 * GetOrderRefundDetails returns one sheet per qualifying refund record. Both use class-level URL
 * fragments and writeoffSalesman, and both throw when the response has an error or lacks data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdenex.MiddleWare.Models;
using Ixdenex.Global;
using Newtonsoft.Json.Linq;
using Ixdenex.MiddleWare.Business.LogService;
using System.Data.SqlClient;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    #region 帮助
    public partial class TigerMeiTuanHelper
    {
        /// <summary>
        /// 查询已确认的订单
        /// </summary>
        /// <param name="branch_no"></param>
        /// <param name="app_poi_code"></param>
        /// <param name="order_id"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private static W82CoBigBuySheet GetOrderDetails(object branch_no, object app_poi_code, object order_id, ref int status)
        {
            // The request URL is built as prefix + app_poi_code + second fragment + order_id, so
            // both id values must render correctly through ToString.
            var ret = Ixdenex.Global.HttpHelper.GetHttp(orderDetailGetUrl + app_poi_code.ToString() + orderDetailGetUrl2 + order_id, GlobalHelper._Global._MiddleWareArgs.HttpsTls, 180000);
            var retjson = Ixdenex.Global.JsonTools.JavaJsonToObject<Dictionary<string, object>>(ret);
            // resultCode stays null when parsing yields null, so the comparison below treats that
            // case as "not 7".
            object resultCode = null;
            if (retjson != null)
            {
                retjson.TryGetValue("result_code", out resultCode);
            }
            // A body counts as an error only when it has more than one key and one of them is
            // "error". A body holding just an "error" key falls through to the data check and ends
            // in the exception at the bottom.
            if (retjson != null && retjson.Keys.Count > 1 && retjson.ContainsKey("error"))
            {
                // The only tolerated error is result_code "7" with the raw body containing "好的".
                // It returns null with status 3, and every other error throws with the serialized
                // error object.
                if ((resultCode == null ? null : resultCode.ToString()) != "7" || !ret.Contains("好的"))
                {
                    throw new Exception("请求失效：" + Ixdenex.Global.JsonTools.JavaObjectToJson(retjson["error"]));
                }
                status = 3;
                return default(W82CoBigBuySheet);
            }
            if (retjson != null && retjson.ContainsKey("data") && retjson["data"] != null)
            {
                // The data value is serialized and parsed again, so a nested JSON object becomes a
                // plain string-keyed dictionary.
                var dataObj = Ixdenex.Global.JsonTools.JavaJsonToObject<Dictionary<string, object>>(Ixdenex.Global.JsonTools.JavaObjectToJson(retjson["data"]));
                // When data has no "status" key, the code skips this check and builds the sheet as
                // if the order were in status 8.
                if (dataObj.ContainsKey("status"))
                {
                    int orderStatus = (dataObj["status"] == null ? null : dataObj["status"].ToString()).ToInt32();
                    if (orderStatus != 8)
                    {
                        // Status 9 maps to 2, and any other non-8 status maps to 1. On the success
                        // path status is not assigned, so the caller keeps whatever value it
                        // passed in.
                        status = orderStatus == 9 ? 2 : 1;
                        return default(W82CoBigBuySheet);
                    }
                }

                List<W82CoBigBuySheetDetail> details = new List<W82CoBigBuySheetDetail>();
                // When skus is missing or null, the sheet is still returned with an empty details
                // array.
                if (dataObj != null && dataObj.ContainsKey("skus") && dataObj["skus"] != null)
                {
                    // skus is read through ToString and parsed again, which works when the field
                    // holds JSON text.
                    var ret1 = Ixdenex.Global.JsonTools.JavaJsonToObject<List<Dictionary<string, object>>>(dataObj["skus"].ToString());

                    foreach (var item in ret1)
                    {
                        object cmd = null;
                        object foodCode = null;
                        item.TryGetValue("app_food_code", out foodCode);
                        // The "as string" cast sends a missing, empty or non-string app_food_code
                        // to the sku_id lookup. That branch indexes "sku_id" directly, so a record
                        // lacking it throws KeyNotFoundException.
                        string str = foodCode as string;
                        if (!string.IsNullOrEmpty(str))
                        {
                            cmd = GlobalHelper._Global.GetDBHelper().ExecuteScalar(IxdenexTodayPurchaseSql.GetProductID, new SqlParameter("@NewCode", (object)str));
                        }
                        else
                        {
                            string skuId = item["sku_id"].ToString();
                            cmd = GlobalHelper._Global.GetDBHelper().ExecuteScalar(IxdenexTodayPurchaseSql.GetProductIDBySkuId, new SqlParameter("@SkuId", (object)skuId));
                        }
                        // A null or empty product id skips only that line after logging. The order
                        // is still imported with its remaining lines.
                        if (cmd == null || string.IsNullOrEmpty(cmd.ToString()))
                        {
                            Logger.WriteTOBPLog("美团外卖库", "订单明细", "订单:" + order_id + "写入失败;商品编码:" + foodCode + ",故名称:");
                            continue;
                        }
                        // sale_money is price times quantity, for example 12.50 × 2 = 25.00. The
                        // prices and quantity are parsed with decimal.Parse under the current
                        // culture.
                        details.Add(new W82CoBigBuySheetDetail
                        {
                            item_no = cmd.ToString().Trim(),
                            sale_price = decimal.Parse(item["original_price"].ToString()),
                            real_price = decimal.Parse(item["price"].ToString()),
                            buy_qnty = decimal.Parse(item["quantity"].ToString()),
                            sale_money = decimal.Parse(item["price"].ToString()) * decimal.Parse(item["quantity"].ToString())
                        });
                    }
                }
                // Dates come from Unix seconds added to 1970-01-01 after ToLocalTime, which
                // converts that unspecified-kind epoch as UTC. order_date and require_deliver_date
                // both use ctime, while the actual delivery date uses delivery_time. The address
                // is cut to its first 40 characters and the phone number to its first 5.
                return new W82CoBigBuySheet
                {
                    SheetMaster = new W82CoBigBuySheetMaster
                    {
                        actual_deliver_date = new DateTime(1970, 1, 1).ToLocalTime().AddSeconds(long.Parse(dataObj["delivery_time"].ToString())),
                        address = (dataObj["recipient_address"].ToString().Length > 40) ? (dataObj["recipient_address"].ToString()).Substring(0, 40) : dataObj["recipient_address"].ToString(),
                        approve_flag = true,
                        approve_id = "IxdenexJZT",
                        branch_no = (string)branch_no,
                        oper_id = "IxdenexJZT",
                        oper_date = DateTime.Now,
                        order_date = new DateTime(1970, 1, 1).ToLocalTime().AddSeconds(long.Parse(dataObj["ctime"].ToString())),
                        other1 = (string)order_id,
                        paid_amount = 0.00M,
                        saleman_no = writeoffSalesman,
                        other2 = "美团外卖",
                        require_deliver_date = new DateTime(1970, 1, 1).ToLocalTime().AddSeconds(long.Parse(dataObj["ctime"].ToString())),
                        sale_way = "010",
                        reciever_id = writeoffSalesman,
                        other3 = "",
                        sheet_no = "",
                        tel = (dataObj["recipient_phone"].ToString().Length > 5) ? (dataObj["recipient_phone"].ToString()).Substring(0, 5) : dataObj["recipient_phone"].ToString(),
                        vip_card = ""
                    },
                    SheetDetails = details.ToArray(),
                    Payrecords = new[]{
                        new W82CoBigBuyPayrecord
                        {
                            // There is a single pay record, line_no 1. Its pay_amt is the order's
                            // "total", not the sum of the detail lines, so the two can differ when
                            // lines were skipped.
                            coin_no = "￥",
                            coin_rate = 1.00M,
                            line_no = 1,
                            oper_id = writeoffSalesman,
                            oper_date = DateTime.Now,
                            pay_amt = decimal.Parse(dataObj["total"].ToString()),
                            pay_way ="003",
                            sale_way = "010",
                            sheet_no = "",
                            memo = "美团外卖自动导入"
                        },
                    }
                };
            }
            // This is reached when data is missing or null, and the raw response body goes into
            // the message.
            throw new Exception("美团东莞库返回结果:" + ret);
        }

        /// <summary>
        /// 查询退单
        /// </summary>
        /// <param name="branch_no"></param>
        /// <param name="app_poi_code"></param>
        /// <param name="order_id"></param>
        /// <returns></returns>
        private static List<W82CoBigBuySheet> GetOrderRefundDetails(object branch_no, object app_poi_code, object order_id)
        {
            // order_id is cast to string here, unlike the ToString used in GetOrderDetails, so a
            // non-string id throws InvalidCastException.
            var ret = Ixdenex.Global.HttpHelper.GetHttp(refundOrderDetailGeUrl + app_poi_code.ToString() + orderDetailGetUrl2 + (string)order_id, GlobalHelper._Global._MiddleWareArgs.HttpsTls, 180000);
            var retjson = Ixdenex.Global.JsonTools.JavaJsonToObject<Dictionary<string, object>>(ret);
            // Unlike the order query, no error result is tolerated here. Any multi-key body
            // containing "error" throws.
            if (retjson != null && retjson.Keys.Count > 1 && retjson.ContainsKey("error"))
            {
                throw new Exception("验证订单退单中是否存在此单失效:" + Ixdenex.Global.JsonTools.JavaObjectToJson(retjson["error"]));
            }
            if (retjson != null && retjson.ContainsKey("data") && retjson["data"] != null)
            {
                List<W82CoBigBuySheet> W82CoBigBuySheetreturnValues = new List<W82CoBigBuySheet>();
                // Here data is a list of refund records, each handled independently.
                var dataObj = Ixdenex.Global.JsonTools.JavaJsonToObject<List<Dictionary<string, object>>>(Ixdenex.Global.JsonTools.JavaObjectToJson(retjson["data"]));
                foreach (Dictionary<string, object> item in dataObj)
                {
                    // A record is processed when it has no refund_status or its status is none of
                    // 2, 4, 7, 11 or 12.
                    if (!item.ContainsKey("refund_status")
                        || (item["refund_status"].ToString() != "2"
                        && item["refund_status"].ToString() != "4"
                        && item["refund_status"].ToString() != "7"
                        && item["refund_status"].ToString() != "11"
                        && item["refund_status"].ToString() != "12"))
                    {
                        string appOrderId = item["app_order_id"].ToString();
                        // A non-null scalar for app_order_id means the refund already has a stored
                        // match, so the record is skipped and repeated calls do not duplicate it.
                        var exists = GlobalHelper._Global.GetDBHelper().ExecuteScalar(IxdenexTodayPurchaseSql.GetProductIDByOrders, new SqlParameter("@orders", (object)appOrderId)
                              );
                        if (exists == null)
                        {
                            List<W82CoBigBuySheetDetail> details = new List<W82CoBigBuySheetDetail>();
                            // A sheet is produced only when "detail" is present. A record without
                            // detail adds nothing to the result.
                            if (item.ContainsKey("detail") && item["detail"] != null)
                            {
                                // detail is parsed from its string form, just as skus is in the
                                // order path.
                                var skus = Ixdenex.Global.JsonTools.JavaJsonToObject<List<Dictionary<string, object>>>(item["detail"].ToString());
                                foreach (Dictionary<string, object> sku in skus)
                                {
                                    // Refund lines are resolved only by app_food_code, with no
                                    // sku_id fallback. A record without that key throws.
                                    var cmd = GlobalHelper._Global.GetDBHelper().ExecuteScalar(IxdenexTodayPurchaseSql.GetProductID, new SqlParameter("@NewCode", sku["app_food_code"]));
                                    if (cmd == null || string.IsNullOrEmpty(cmd.ToString()))
                                    {
                                        Logger.WriteTOBPLog("美团外卖库", "订单明细", "退单:" + order_id + "写入失败;商品编码:" + sku["app_food_code"] + ",故名称:");
                                        continue;
                                    }
                                    details.Add(new W82CoBigBuySheetDetail
                                    {
                                        item_no = cmd.ToString().Trim(),
                                        sale_price = decimal.Parse(sku["food_price"].ToString()),
                                        real_price = decimal.Parse(sku["price"].ToString()),
                                        buy_qnty = decimal.Parse(sku["count"].ToString()),
                                        sale_money = decimal.Parse(sku["price"].ToString()) * decimal.Parse(sku["count"].ToString())
                                    });
                                }

                                // The sheet is added even when every line was skipped, which gives
                                // empty details and a zero payment. actual_deliver_date comes from
                                // ctime, and the order dates come from utime. other1 holds
                                // app_order_id, while tel carries the queried order_id.
                                W82CoBigBuySheetreturnValues.Add(new W82CoBigBuySheet
                                {
                                    SheetMaster = new W82CoBigBuySheetMaster
                                    {
                                        actual_deliver_date = new DateTime(1970, 1, 1).ToLocalTime().AddSeconds(long.Parse(item["ctime"].ToString())),
                                        address = "",
                                        approve_flag = true,
                                        approve_id = "IxdenexJZT",
                                        branch_no = (string)branch_no,
                                        oper_id = "IxdenexJZT",
                                        oper_date = DateTime.Now,
                                        order_date = new DateTime(1970, 1, 1).ToLocalTime().AddSeconds(long.Parse(item["utime"].ToString())),
                                        other1 = appOrderId,
                                        paid_amount = 0.00M,
                                        saleman_no = writeoffSalesman,
                                        other2 = "美团订单退款退货",
                                        require_deliver_date = new DateTime(1970, 1, 1).ToLocalTime().AddSeconds(long.Parse(item["utime"].ToString())),
                                        sale_way = "020",
                                        reciever_id = "80800",
                                        other3 = "",
                                        sheet_no = "",
                                        tel = (string)order_id,
                                        vip_card = ""
                                    },
                                    SheetDetails = details.ToArray(),
                                    Payrecords = new[]{
                                new W82CoBigBuyPayrecord
                                {
                                    // pay_amt is the sum of the mapped lines' sale_money, for
                                    // example 25.00 + 8.00 = 33.00. Skipped lines are therefore
                                    // excluded from the refund amount.
                                    coin_no = "￥",
                                    coin_rate = 1.00M,
                                    line_no = 1,
                                    oper_id = writeoffSalesman,
                                    oper_date = DateTime.Now,
                                    pay_amt = details.Sum(o => o.sale_money),
                                    pay_way ="003",
                                    sale_way = "020",
                                    sheet_no = "",
                                    memo = "美团外卖自动导入"
                                },
                            }
                                });
                            }
                        }
                    }
                }
                // The list can be empty when no record qualifies or every record was already
                // stored.
                return W82CoBigBuySheetreturnValues;
            }
            // A missing or null data field ends here, with the raw body in the message.
            throw new Exception("美团东莞库退单获取订单结果:"+ret);
        }
    }
    #endregion
}
