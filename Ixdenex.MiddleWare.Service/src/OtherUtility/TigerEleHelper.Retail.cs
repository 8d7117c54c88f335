using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Models;
using Newtonsoft.Json;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    // Members that the Ele retail pieces of TigerEleHelper (TigerEleHelper.ItemAndStockUpload.cs, TigerEleHelper.Orders.cs) call, joined to the
    // helper's own request building (BuildRequestQueryString, GetResponse). Where the body is not part
    // of this source (the retail order API's signed address, the order-to-sheet conversion, the
    // off-shelf call) the member is a stand-in that says so and fails; its callers catch and log the
    // failure.
    public partial class TigerEleHelper
    {
        private static NotSupportedException Lost(string member)
        {
            return new NotSupportedException(member + ": not part of this source.");
        }

        /// <summary>The signed request text of an action, as the helper builds it for its router calls.</summary>
        private static string GetReqData(object shop_id, object app_key, object app_secret, string action, Hashtable paramList)
        {
            return BuildRequestQueryString(shop_id, app_key, app_secret, action, JsonConvert.SerializeObject(paramList));
        }

        private static string HttpMethodPost(string requestUrl, string data, string token, MiddleWareArgs args, string contentType)
        {
            return HttpHelper.PostWebRequest(requestUrl, data, contentType, Encoding.UTF8, args.HttpsTls);
        }

        /// <summary>Throws with the platform's reply unless it reports success.</summary>
        private static void CheckResult(string res)
        {
            GetResponse(res);
        }

        private static void UpdateErr(string kind, string title, string msg)
        {
            WriteLog(kind + " " + title, msg);
        }

        private static void OffShelf(object shop_id, object app_key, object app_secret, string skuIds)
        {
            throw Lost("OffShelf");
        }

        private sealed class StringHelper
        {
            public static readonly StringHelper Instance = new StringHelper();

            public bool IsNullOrEmpty(object value)
            {
                return BLL.BllExtensions.IsNullOrEmpty(value);
            }
        }

        private static class LINQHelper
        {
            public static int Count(IEnumerable items)
            {
                return items == null ? 0 : items.Cast<object>().Count();
            }
        }

        /// <summary>Stored procedures of the middleware database.</summary>
        private static class DataSetHelper
        {
            /// <summary>On the caller's connection: the procedure's results.</summary>
            public static object RunSP(Ixdenex.MiddleWare.Business.GlobalHelper global, IDbConnection cn, string procName, params SqlParameter[] parameters)
            {
                using (var cmd = new SqlCommand(procName, (SqlConnection)cn) { CommandType = CommandType.StoredProcedure })
                {
                    cmd.Parameters.AddRange(parameters);
                    var ds = new DataSet();
                    new SqlDataAdapter(cmd).Fill(ds);
                    return ds;
                }
            }

            /// <summary>On a connection of its own: the procedure's first value (null when none).</summary>
            public static object RunSP(Ixdenex.MiddleWare.Business.GlobalHelper global, string procName, params SqlParameter[] parameters)
            {
                return SQLHelper.ExecuteScalar(global.GetConnectionString(), procName, parameters);
            }
        }

        private static class OtherUtilityService
        {
            public static int ExecuteNonQuery(Ixdenex.MiddleWare.Business.GlobalHelper global, string sql, params SqlParameter[] parameters)
            {
                return SQLHelper.ExecuteNonQuery(global.GetConnectionString(), sql, parameters);
            }

            public static object ExecuteDataSet(Ixdenex.MiddleWare.Business.GlobalHelper global, string sql, params IDbDataParameter[] parameters)
            {
                return SQLHelper.ExecuteDataset(global.GetConnectionString(), sql, parameters.Cast<SqlParameter>().ToArray());
            }

            public static string GetConfigValue(Ixdenex.MiddleWare.Business.GlobalHelper global, string key, string defaultValue)
            {
                return global.GetSysOptionValue(key, defaultValue);
            }
        }

        /// <summary>The Ele retail order API (signed method address, JSON post).</summary>
        private static class WebUtil
        {
            public static string BuildRequestUrl(object shop_id, object app_key, object app_secret, string path, Hashtable parameters)
            {
                throw Lost("WebUtil.BuildRequestUrl");
            }

            public static string BuildQuery(Hashtable parameters, bool encode)
            {
                return string.Join("&", parameters.Keys.Cast<object>().Select(k => k + "=" + (encode ? Uri.EscapeDataString(Convert.ToString(parameters[k])) : Convert.ToString(parameters[k]))));
            }

            public static string HttpPostJson(string requestUrl, string body, Encoding encoding, MiddleWareArgs args, int timeoutSeconds)
            {
                return HttpHelper.PostWebRequest(requestUrl, body, "application/json", encoding, args.HttpsTls);
            }
        }

        private static class ElePosHelper
        {
            public static W82CoBigBuySheet GetSheetByEle(string branchNo, string shopId, string orderId, string orderFrom, string appKey, string appSecret, IDbConnection cn)
            {
                throw Lost("ElePosHelper.GetSheetByEle");
            }
        }
    }
}
