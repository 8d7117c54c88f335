/*
 * Fetches one order from a takeout order service and maps its line items to internal item numbers.
 * The shop's external number is read from DataSyncOrder, the order is requested over HTTP, and the
 * JSON reply is parsed in stages. Each item's sku is then looked up in Tgen_MeituanGoodsItem.
 * Every outcome is returned as an anonymous object with result and msg, plus data on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Ixdenex.Global;
using Newtonsoft.Json;
using Tiger.Utility.DbAccess;
using Ixdenex.MobileReport.ClientModels;
using System.Web.Script.Serialization;
using System.Web.Services;
using Dapper;


using Newtonsoft.Json.Linq;
using ICSharpCode.SharpZipLib.Zip.Compression;
using LogService = Ixdenex.MiddleWare.Business.LogService;


namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    #region 美团相关
	
    public partial class TigerMeiTuanHelper
    {
 
        /// <summary>
        /// 获取订单列表
        /// </summary>
        /// <param name="sheet_no"></param>
        /// <param name="branch_no"></param>
        /// <returns></returns>
        public static object GetOrder(string sheet_no, string branch_no)
        {
            // ExecuteScalar yields the first column of the first matching row, so a shop with
            // several rows uses whichever row comes first; no row gives null.
            object result = GlobalHelper._Global.GetDBHelper().ExecuteScalar("SELECT ext_sheet_no FROM DataSyncOrder WHERE shop_code = @shop_code", new System.Data.SqlClient.SqlParameter("@shop_code", branch_no));
            if (result == null)
            {
                return new { result = false, msg = "获取外部单号失败，分店代码：" + branch_no + "。" };
            }
            // The path is the external number followed by sheet_no, e.g. external "A1" and sheet
            // "S9" give ".../order/A1/S9".
            var requestResult = Ixdenex.Global.HttpHelper.GetHttp("https://takeout.example/api/order/" + result + "/" + sheet_no, GlobalHelper._Global._MiddleWareArgs.HttpsTls, 180000);
            var meiTuanResult = JsonTools.JavaJsonToObject<Dictionary<string, object>>(requestResult);

            // 检查 meiTuanResult 是否为 null
            if (meiTuanResult == null)
            {
                return new { result = false, msg = $"获取订单信息失败，分店代码：{branch_no}，外部单号：{result}，返回：{requestResult}" };
            }
            // 使用 ContainsKey 检查 "error" 键是否存在
            if (meiTuanResult.Keys.Count > 1 && meiTuanResult.ContainsKey("error"))
            {
                return new { result = false, msg = "美团查询订单出错" + JsonTools.JavaObjectToJson(meiTuanResult["error"]) };
            }
            if (!meiTuanResult.ContainsKey("data") || meiTuanResult["data"] == null)
            {
                return new { result = false, msg = $"获取订单信息失败，分店代码：{branch_no}，外部单号：{result}，返回：{requestResult}" };
            }

            List<Object> result_list = new List<object>();
            // The data value is serialized back to JSON and parsed again so it can be read as a
            // dictionary whatever type the first parse produced.
            var listJson = JsonTools.JavaJsonToObject<Dictionary<string, object>>(JsonTools.JavaObjectToJson(meiTuanResult["data"]));
            if (listJson != null && listJson.ContainsKey("item") && listJson["item"] != null)
            {
                var item = JsonTools.JavaJsonToObject<List<Dictionary<string, object>>>(listJson["item"].ToString());
                // Each item needs skunumber, quantity, total and price; a missing key or a
                // non-numeric amount throws out of the method.
                foreach (Dictionary<string, object> i in item)
                {
                    //缺货退款查询sku_no,重新生成一样的条码，获取商品号
                    var item_pu_no = GlobalHelper._Global.GetDBHelper().ExecuteScalar("select item_no from Tgen_MeituanGoodsItem where sku_code=@sku_code", new System.Data.SqlClient.SqlParameter("@sku_code", i["skunumber"]));
                    // Items with no mapped item number are logged and left out of the list rather
                    // than failing the whole order.
                    if (item_pu_no != null && !string.IsNullOrEmpty(item_pu_no.ToString()))
                    {
                        result_list.Add(new { item_pu_no = item_pu_no.ToString().Trim(), item_no = i["skunumber"], qty = Decimal.Parse(i["quantity"].ToString()), total_amt = Decimal.Parse(i["total"].ToString()), price = Decimal.Parse(i["price"].ToString()) });
                    }
                    else
                    {
                        LogService.Logger.WriteTOBPLog("Error","美团订单查询", "美团订单查询,总部同步商品时未更新Tgen_MeituanGoodsItem！单号：" + sheet_no + "，商品：" + i["skunumber"] + "。");
                    }

                }
            }
            // Success is reported even when the list is empty, such as when no item could be
            // mapped.
            return new { result = true, msg = "", data = result_list };

        }
        #endregion
    }
}
