/*
 * Stores, deletes and lists order numbers in the dbo.WechatFaceOrderInfo table through the
 * database helper from GlobalHelper._Global. Each method runs one parameterized statement and
 * returns an anonymous object with IsSuccess and Msg, and the listing also returns Data. Any
 * exception is caught and becomes IsSuccess = false, so callers never see the cause.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.Service.BLL.Wechat
{
    public class WechatFaceOrderHelper
    {

        /// <summary>
        /// °ć½«Ö§¸¶¶©µĄĐĹĎ˘Đ´Čë
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public static object InsertIntoOrderInfo(string orderNo)
        {
            try
            {
                // Only OrderNo is written, so the row's State is whatever the table supplies, and
                // that value decides which GetIntoOrderInfo call lists it.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("insert into dbo.WechatFaceOrderInfo (OrderNo) values (@OrderNo);", new SqlParameter("@OrderNo", orderNo));
                return new { IsSuccess = true, Msg = "˛Ů×÷łÉą¦" };
            }
            catch (Exception)
            {
                return new { IsSuccess = false, Msg = "˛Ů×÷Ę§°Ü" };
            }
        }

        /// <summary>
        /// ±ľµŘ˛éŃŻ˛âĘÔÖ§¸¶şóĐý˛ą·˝·¨
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public static object DeleteIntoOrderInfo(string orderNo)
        {
            try
            {
                // This removes every row with this OrderNo, including duplicates. The affected row
                // count is not checked, so success means only that no exception was raised.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("delete from dbo.WechatFaceOrderInfo where OrderNo = @OrderNo;", new SqlParameter("@OrderNo", orderNo));
                return new { IsSuccess = true, Msg = "˛Ů×÷łÉą¦" };
            }
            catch (Exception)
            {
                return new { IsSuccess = false, Msg = "˛Ů×÷Ę§°Ü" };
            }
        }

        /// <summary>
        /// Í¨ąýČ«˛ż»ňŐßÎ´Ö§¸¶˛éŃŻŇŞ˛éŃŻµÄ¶©µĄ
        /// </summary>
        /// <param name="state">false:ŃŻ˛âĘÔ´ý˛ą˛ą˛ą³äµÄÖ§¸¶¶©µĄ true:˛é¶©µĄČ«˛ż</param>
        /// <returns></returns>
        public static object GetIntoOrderInfo(bool state)
        {
            try
            {
                // The bool is sent as the text "false" or "true", not as a bit, so a match depends
                // on how the State column compares with that text.
                var dt = GlobalHelper._Global.GetDBHelper().ExecuteDataSet("select OrderNo from dbo.WechatFaceOrderInfo where State = @State;", new SqlParameter("@State", state == false ? "false" : "true"));
                List<string> arr = new List<string>();
                // The first result table is read, and no matching rows give an empty Data list
                // with IsSuccess still true.
                foreach (System.Data.DataRow dr in dt.Tables[0].Rows)
                {
                    arr.Add(dr["OrderNo"].ToString().Trim());
                }


                return new
                {
                    IsSuccess = true,
                    Msg = "˛éŃŻłÉą¦",
                    Data = arr
                };
            }
            catch (Exception)
            {
                return new { IsSuccess = false, Msg = "˛Ů×÷Ę§°Ü" };
            }
        }
    }
}
