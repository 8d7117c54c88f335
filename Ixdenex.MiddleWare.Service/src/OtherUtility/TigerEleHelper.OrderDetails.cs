/*
 * Turns an order returned by GetOrder into a W82CoBigBuySheet with a master record, detail lines
 * and one payment record. The static constructor sets the service url and empty dbLogKeys and
 * authCache collections, which are static and so shared by every call through this partial class.
 * GetUtcTimestamp converts a date to whole Unix seconds.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Ixdenex.Global;
using Tiger.Utility.DbAccess;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;

using Ixdenex.TOBPService.Client;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    public partial class TigerEleHelper
    {
        /// <summary>
        /// Runs once, before any static member of TigerEleHelper is first used, so url and both
        /// collections are set before other code reads them.
        /// </summary>
        static TigerEleHelper()
        {
            url = "http://l1.velvidex.cn:9080/middle/Service/TOBPService.asmx";
            dbLogKeys = new HashSet<string>();
            authCache = new Dictionary<string, BranchAuthResult>();
        }

        #region 数据处理
        /// <summary>
        /// 时间日期转时间戳（时间戳单位秒）。
        /// </summary>
        /// <param name="date">当前时间</param>
        /// <returns></returns>
        static long GetUtcTimestamp(DateTime date)
        {
            // ToUniversalTime treats an Unspecified Kind as local time, so in UTC+8 the value
            // 1970-01-01 08:00 gives 0.
            date = date.ToUniversalTime();
            DateTime dtUtc = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            // Convert.ToInt64 rounds fractional seconds half to even: 1.5 becomes 2 and 2.5
            // becomes 2.
            return Convert.ToInt64((date - dtUtc).TotalSeconds);
        }

        /// <summary>
        /// Each object argument is cast directly, so a value of another type throws
        /// InvalidCastException.
        /// </summary>
        static W82CoBigBuySheet GetOrderDetails(object branch_no, object shop_id, object order_id, object user_phone, object app_key, object app_secret, object cn)
        {
            // 获取订单
            List<W82CoBigBuySheetDetail> goods = new List<W82CoBigBuySheetDetail>();
            // The JSON round trip turns GetOrder's result into a key lookup, and the indexer
            // throws KeyNotFoundException when "status", "detail" or "order_base_info" is missing.
            Dictionary<string, object> d = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(Newtonsoft.Json.JsonConvert.SerializeObject(GetOrder((string)branch_no, (string)order_id, (string)shop_id, (string)app_key, (string)app_secret, (IDbConnection)cn)));

            // Detail lines are filled only for a pending status (any letter case) that has a
            // detail value; otherwise SheetDetails is empty.
            if (d["status"] != null && d["status"].ToString().ToLower() == "pending" && d["detail"] != null)
            {
                // Nested values deserialize as JSON tokens, so a second round trip is needed to
                // read each goods item as a dictionary.
                var goods_info = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Dictionary<string, object>>>(Newtonsoft.Json.JsonConvert.SerializeObject(d["detail"]));
                foreach (var g in goods_info)
                {
                    // sale_money is quantity times shop_price, for example 3 × 2.50 = 7.50;
                    // decimal text is parsed with the current culture.
                    goods.Add(new W82CoBigBuySheetDetail
                    {
                        bar_no = g["sku_id"].ToString().Trim(),
                        cost_price = Convert.ToDecimal(g["cost_price"].ToString()),
                        buy_qnty = Convert.ToDecimal(g["quantity"].ToString()),
                        sale_price = Convert.ToDecimal(g["shop_price"].ToString()),
                        sale_money = Convert.ToDecimal(g["quantity"].ToString()) * Convert.ToDecimal(g["shop_price"].ToString())
                    });
                }
            }
            // Read whatever the status is, so an order that is not pending still yields a master
            // record.
            var orders_info = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(Newtonsoft.Json.JsonConvert.SerializeObject(d["order_base_info"]));

            W82CoBigBuySheet model = new W82CoBigBuySheet();

            #region master
            // Each date converts the 1970 epoch with TimeZone.CurrentTimeZone.ToLocalTime and then
            // adds that field's seconds; long.Parse throws on text that is not an integer.
            W82CoBigBuySheetMaster m = new W82CoBigBuySheetMaster
            {
                actual_deliver_date = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(long.Parse(orders_info["estimate_preparation_time"].ToString())),
                address = "",
                approve_flag = true,
                approve_id = "外卖通",
                branch_no = (string)branch_no,
                oper_id = "外卖通",
                oper_date = DateTime.Now,
                order_date = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(long.Parse(orders_info["shipping_time"].ToString())),
                other1 = (string)order_id,
                paid_amount = 0,
                saleman_no = "9999999999",
                other2 = "收外卖平台服务费",
                require_deliver_date = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(long.Parse(orders_info["required_delivery_time"].ToString())),
                sale_way = "微外卖",
                reciever_id = "9999999999",
                other3 = "",
                sheet_no = "",
                tel = (string)user_phone,
                vip_card = "",
            };
            model.SheetMaster = m;
            #endregion

            model.SheetDetails = goods.ToArray();

            #region pay
            // A single payment line numbered 1 with rate 1 carries the order's processing fee.
            model.Payrecords = new W82CoBigBuyPayrecord[] {
                            new W82CoBigBuyPayrecord(){ 
                                coin_no = "9999999999",
                                coin_rate = 1,
                                line_no = 1,
                                oper_id = "9999999999",
                                oper_date = DateTime.Now,
                                pay_amt = Convert.ToDecimal(orders_info["total_processing_fee"].ToString())*100,
                                pay_way = "微外卖",
                                sale_way = "微外卖",
                                sheet_no = "" } };
            #endregion

            return model;
        }

        #endregion
    }
}
