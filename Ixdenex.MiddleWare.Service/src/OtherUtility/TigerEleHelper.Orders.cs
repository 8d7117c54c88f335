/*
 * Connects to the Ele.me retail ("饿百") order API for each branch's shop. GetOrder fetches one
 * order's detail, maps each product that has an external SKU code to a platform barcode through a
 * stored procedure, and returns the lines with the raw response. ConvertOrder first clears old
 * error records, then stores the last 24 hours of orders for every authorised shop. It then
 * submits each stored pending order as a purchase sheet and marks it after a successful
 * submission. Both methods reuse the same credential columns (shop_id, app_key, app_secret) from
 * SP_HANDLER_ELE_AUTH.
 */
using Newtonsoft.Json;
using Ixdenex.Global;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Ixdenex.MiddleWare.Service.BLL;
using Ixdenex.MiddleWare.Models;
using System.Linq;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    /// <summary>
    /// 饿百对接助手类
    /// </summary>
    public partial class TigerEleHelper
    {
        /// <summary>
        /// 回传订单时获取订单完整信息
        /// </summary>
        public static object GetOrder(string branch_no, string order_id, string shop_id = null, string app_key = null, string app_secret = null, IDbConnection cn = null)
        {
            try
            {
                // Credentials are loaded only when both key and secret are empty; if just one is
                // supplied, the passed-in values, including shop_id, are used as they are.
                if (StringHelper.Instance.IsNullOrEmpty(app_key) && StringHelper.Instance.IsNullOrEmpty(app_secret))
                {
                    DataSet dss = (DataSet)DataSetHelper.RunSP(GlobalHelper._Global, cn, "SP_HANDLER_ELE_AUTH",
                        new SqlParameter("branch_no", branch_no)
                    );
                    // A branch with no authorisation row returns a failure object before any HTTP
                    // call is made.
                    if (dss.Tables[0].Rows.Count == 0)
                        return new
                        {
                            result = false,
                            msg = string.Format("分公司客户{0}未获取到授权", branch_no),
                        };

                    // Only the first authorisation row is used, even if the procedure returns
                    // several for the branch.
                    shop_id = Ixdenex.Global.TypeHelper.ObjectToString(dss.Tables[0].Rows[0]["shop_id"].ToString());
                    app_key = Ixdenex.Global.TypeHelper.ObjectToString(dss.Tables[0].Rows[0]["app_key"].ToString());
                    app_secret = Ixdenex.Global.TypeHelper.ObjectToString(dss.Tables[0].Rows[0]["app_secret"].ToString());
                }

                Hashtable rParams = new Hashtable();
                rParams.Add("orderId", order_id);

                // The signed method URL is built from the same parameter table that is also posted
                // as the body, so both carry orderId.
                string methodURL = WebUtil.BuildRequestUrl(shop_id, app_key, app_secret, "/waimai/order/order/detail", rParams);
                result_order rs = Ixdenex.Global.JsonTools.JavaJsonToObject<result_order>(WebUtil.HttpPostJson(url + "?methodURL=" + methodURL, WebUtil.BuildQuery(rParams, false), Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs, 120));

                List<object> detail = new List<object>();

                // products is a nested collection; each inner element is a dictionary of one
                // product's fields.
                foreach (var d in rs.products)
                {
                    foreach (var item in d)
                    {
                        // Products without a non-empty skuExtCode are skipped silently, without a
                        // log entry.
                        if (!item.ContainsKey("skuExtCode"))
                            continue;

                        if (item["skuExtCode"] == null)
                            continue;

                        if (item["skuExtCode"].ToString() == "")
                            continue;

                        // The barcode lookup uses the product's upc, not skuExtCode, and runs
                        // without the caller's connection.
                        object brcd = DataSetHelper.RunSP(GlobalHelper._Global, "SP_HANDLER_ELE_PROD",
                            new SqlParameter("p_item_upc", item["upc"])
                        );

                        // Unmatched products are logged and left out, so detail can hold fewer
                        // lines than the order has products.
                        if (brcd == null || StringHelper.Instance.IsNullOrEmpty(brcd.ToString()))
                        {
                            LogHelper.WriteLog(cn, "饿百回传订单", string.Format("订单:{0} - {1} 未在平台中查找到该商品信息", order_id, item["upc"]));
                            continue;
                        }

                        // Prices arrive in cents. Example: price 1250 and num 3 give price 12.50,
                        // qty 3 and dealTotal 37.50.
                        detail.Add(new
                        {
                            brcd = (string)(Ixdenex.Global.TypeHelper.ObjectToString(brcd.ToString())),
                            itemName = item["name"].ToString(),
                            dealTotal = Ixdenex.Global.TypeHelper.ObjectToDecimal(item["price"].ToString()) / 100 * Ixdenex.Global.TypeHelper.ObjectToDecimal(item["num"].ToString()),
                            price = Ixdenex.Global.TypeHelper.ObjectToDecimal(item["price"].ToString()) / 100,
                            qty = Ixdenex.Global.TypeHelper.ObjectToDecimal(item["num"].ToString()),
                        });
                    }
                }

                // sheet carries the whole deserialized response so callers can read header fields
                // not copied into detail.
                return new
                {
                    result = true,
                    msg = "",
                    detail = detail,
                    sheet = rs,
                };
            }
            catch (Exception ex)
            {
                // Any exception, including one from a missing field in the response, is logged and
                // returned as result=false with the exception message.
                WriteErrorLogToDb($"饿百回传订单 branch_no:{branch_no} order_id:{order_id}", ex, null);
                return new
                {
                    result = false,
                    msg = ex.Message,
                };
            }
        }

        /// <summary>
        /// 拉取饿百订单
        /// </summary>
        public static object ConvertOrder()
        {
            try
            {
                // success is returned as a plain boolean, while the failure path returns an
                // anonymous object, so callers receive different types.
                var success = true;
                // One connection is shared by every stored-procedure call and by GetSheetByEle,
                // and is disposed in the finally block.
                IDbConnection cn = GlobalHelper._Global.GetDBHelper().GetConnection();
                try
                {
                    // Passes a cutoff of three days before now to
                    // SP_HANDLER_ELE_ORDER_IN_ERR_DELETE.
                    DataSetHelper.RunSP(GlobalHelper._Global, cn, "SP_HANDLER_ELE_ORDER_IN_ERR_DELETE",
                        new SqlParameter("auth_day", DateTime.Now.AddDays(-3))
                    );

                    // Called without branch_no, so each returned row is one branch/shop
                    // authorisation to poll.
                    object get_list = DataSetHelper.RunSP(GlobalHelper._Global, cn, "SP_HANDLER_ELE_AUTH");

                    List<ele_branch_auth> branch_list = new List<ele_branch_auth>();
                    foreach (DataRow rs in ((DataSet)get_list).Tables[0].Rows)
                    {
                        string branch_no = (string)(Ixdenex.Global.TypeHelper.ObjectToString(rs["branch_no"].ToString()));
                        string shop_id = (string)(Ixdenex.Global.TypeHelper.ObjectToString(rs["shop_id"].ToString()));
                        string app_key = (string)(Ixdenex.Global.TypeHelper.ObjectToString(rs["app_key"].ToString()));
                        string app_secret = (string)(Ixdenex.Global.TypeHelper.ObjectToString(rs["app_secret"].ToString()));

                        branch_list.Add(new ele_branch_auth
                        {
                            branch_no = branch_no,
                            shop_id = shop_id,
                            app_key = app_key,
                            app_secret = app_secret,
                        });

                        // Requests up to 10000 orders with status 1 and orderStatus 9 for this
                        // shop.
                        Hashtable rParams = new Hashtable();
                        rParams.Add("status", 1);
                        rParams.Add("limit", 10000);
                        rParams.Add("shop_id", shop_id);
                        rParams.Add("orderStatus", 9);

                        // The window runs from 24 hours ago to now, and both times are sent as
                        // strings produced by ObjectToString.
                        rParams.Add("startTs", (Ixdenex.Global.TypeHelper.ObjectToString(DateTime.Now.AddHours(-24))));
                        rParams.Add("endTs", (Ixdenex.Global.TypeHelper.ObjectToString(DateTime.Now)));

                        string methodURL = WebUtil.BuildRequestUrl(shop_id, app_key, app_secret, "/waimai/order/order/list_del", rParams);
                        result_order_list rs_orders = Ixdenex.Global.JsonTools.JavaJsonToObject<result_order_list>(WebUtil.HttpPostJson(url + "?methodURL=" + methodURL, WebUtil.BuildQuery(rParams, false), Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs, 120));
                        IList<Dictionary<string, object>> orders = rs_orders.list;

                        // Every listed order is passed to SP_HANDLER_ELE_ORDER_INSERT.
                        foreach (var col in orders)
                        {
                            string orderID = col["orderId"].ToString();
                            string orderFrom = col["orderFrom"].ToString();

                            // createTime is in Unix seconds. The epoch is converted to local time
                            // first. Example: in UTC+8, 3600 seconds becomes 1970-01-01 09:00
                            // local.
                            DataSetHelper.RunSP(GlobalHelper._Global, cn, "SP_HANDLER_ELE_ORDER_INSERT",
                                new SqlParameter("order_id", orderID),
                                new SqlParameter("userId", col["userId"].ToString()),
                                new SqlParameter("branch_no", branch_no),
                                new SqlParameter("shop_id", shop_id),
                                new SqlParameter("orderFrom", orderFrom),
                                new SqlParameter("createTime", TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(Convert.ToDouble(col["createTime"].ToString())))
                            );
                        }
                    }

                    //开始分析订单，检查所有未处理的订单
                    if (branch_list.Count > 0)
                    {
                        // Credentials are keyed by branch_no and shop_id joined together. A
                        // duplicate pair makes ToDictionary throw, and the outer catch then ends
                        // the whole run.
                        Dictionary<string, ele_branch_auth> gzbAdBranch = branch_list.ToDictionary(branch => branch.branch_no + branch.shop_id, branch => branch);
                        string appKeyAd;
                        string appSecretAd;
                        string shopIdAd;
                        string branchNoAd;
                        string orderIdAd;
                        string orderFromAd;
                        W82CoBigBuySheet item = default(W82CoBigBuySheet);
                        W82RetMsg rItem = default(W82RetMsg);
                        // Each row from SP_HANDLER_ELE_ORDER_NOT is a stored order to submit. Rows
                        // whose branch and shop pair was not authorised in this run are skipped.
                        foreach (DataRow rs in ((DataSet)DataSetHelper.RunSP(GlobalHelper._Global, cn, "SP_HANDLER_ELE_ORDER_NOT")).Tables[0].Rows)
                        {
                            branchNoAd = (string)(Ixdenex.Global.TypeHelper.ObjectToString(rs["branch_no"].ToString()));
                            shopIdAd = (string)(Ixdenex.Global.TypeHelper.ObjectToString(rs["shop_id"].ToString()));
                            orderIdAd = (string)(Ixdenex.Global.TypeHelper.ObjectToString(rs["orderId"].ToString()));
                            orderFromAd = (string)(Ixdenex.Global.TypeHelper.ObjectToString(rs["orderFrom"].ToString()));

                            if (!gzbAdBranch.ContainsKey(branchNoAd + shopIdAd))
                                continue;

                            appKeyAd = gzbAdBranch[branchNoAd + shopIdAd].app_key;
                            appSecretAd = gzbAdBranch[branchNoAd + shopIdAd].app_secret;

                            // Builds the purchase sheet from the order's platform detail, using
                            // the matching shop's key and secret.
                            item = ElePosHelper.GetSheetByEle(branchNoAd, shopIdAd, orderIdAd, orderFromAd, appKeyAd, appSecretAd, cn);

                            // Orders that yield no sheet lines, whether null or empty, are skipped
                            // and not marked.
                            if (item.SheetDetails == null)
                                continue;

                            if (item.SheetDetails.Length == 0)
                                continue;

                            rItem = ItemInOutHelper.InsertCoBigBuySheet(item, true);

                            // On a failed submission the error is logged and
                            // SP_HANDLER_ELE_ORDER_UP is not called for that order.
                            if (rItem.State == false)
                            {
                                LogHelper.WriteLog(cn, $"订单提交平台错误[{branchNoAd} - {orderIdAd}]", "提交失败：" + rItem.Msg);
                                continue;
                            }

                            // The order is marked only after InsertCoBigBuySheet reports success.
                            DataSetHelper.RunSP(GlobalHelper._Global, cn, "SP_HANDLER_ELE_ORDER_UP",
                                new SqlParameter("order_id", orderIdAd)
                            );
                        }
                    }

                    return success;
                }
                finally
                {
                    // Runs on return and on exception, so the connection is released before the
                    // outer catch logs.
                    if (cn != null)
                        cn.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Any exception, from the polling phase or the submission phase, is logged and
                // returned as a generic failure message.
                WriteErrorLogToDb($"拉取饿百订单异常", ex, $"拉取饿百订单异常");
                return new
                {
                    result = false,
                    msg = "拉取饿百订单异常",
                };
            }
        }
    }
}
