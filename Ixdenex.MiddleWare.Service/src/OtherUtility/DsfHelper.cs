/*
 * Turns a JSON request string into a DsfResult by reading its action field and running one of two
 * stored-procedure queries against the database. GetData first deserializes the text as
 * get_data_par_base only to learn the action, runs a registration check for "DSF" inside a
 * connection scope, then deserializes the same text again as the request class for that action.
 * getChanpinItemInfo sends item numbers to sp_AllItemOnSale in batches and collects item/quantity
 * pairs; getNewItem passes a start date to sp_Api_GetNewItemNo and maps every row to an anonymous
 * object. The collected list is serialized into result.data with code "0", while most failures
 * return ok false with code "100".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Ixdenex.MiddleWare.Business;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Data.SqlClient;
using Tiger.Utility;
using Tiger.Utility.DbAccess;
using Ixdenex.Global;
using System.Data;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    /// <summary>
    /// Has no fields, so every GetData call is independent and shares nothing but what GlobalHelper
    /// provides.
    /// </summary>
    public class DsfHelper
    {

        /// <summary>
        /// Never throws to the caller: each path, including exceptions inside the try, ends in a
        /// returned DsfResult whose ok flag tells success from failure.
        /// </summary>
        public static DsfResult GetData(string content)
        {
            DsfResult result = new DsfResult();
            // A null request skips parsing and the database entirely and falls through to the else
            // branch, which returns a failure with code "100".
            if (content != null)
            {                //接收 查询参数
                try
                {
                    // Reads just the action; the full content string is kept so each case can
                    // re-parse it into its own richer type.
                    get_data_par_base par_action = (get_data_par_base)Ixdenex.Global.JsonTools.JavaJsonToObject<get_data_par_base>(content);
                    if (par_action == null)//为空
                    {
                        result = new DsfResult();
                        result.ok = false;
                        result.code = "100";
                        result.msg = "传入JSON格式有误！请检查格式或转码！" + content;
                        return result;
                    }
                    else
                    {
                        string newRegisterInfo;

                        // One connection serves every query of this request and is disposed when
                        // the block exits, early returns included.
                        using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                        {
                            // The registration check runs before any action is dispatched, so a
                            // failed check blocks every query.
                            if (!BLL.CheckRegister.GetNewRegisterInfo("DSF", out newRegisterInfo))
                            {
                                // An empty out text is replaced by "error" so the message does not
                                // end with a bare comma after the serial number.
                                if (newRegisterInfo == "")
                                {
                                    newRegisterInfo = "error";
                                }
                                result = new DsfResult();
                                result.ok = false;
                                result.code = "100";
                                result.msg = string.Format("获取新注册码出现错误:{0},{1}", BLL.CheckRegister._MainSerialNo, newRegisterInfo);
                                return result;
                            }

                            // Starts as an empty list, so getNewItem still returns a serialized
                            // empty list when the DataSet is null or has no rows.
                            object obj = new List<object>();
                            string code = "";
                            string[] detail_List;
                            // outLen is the batch size, page the zero-based batch index, and p the
                            // size of the batch just taken.
                            int outLen = 99, page = 0, p;

                            switch (par_action.action)
                            {
                                case "getChanpinItemInfo"://获取所有单品信息
                                    get_data_par par_getChanpinItemInfo = (get_data_par)Ixdenex.Global.JsonTools.JavaJsonToObject<get_data_par>(content);
                                    code = par_getChanpinItemInfo.itemNo;
                                    if (string.IsNullOrEmpty(code))
                                    {
                                        result = new DsfResult();
                                        result.ok = false;
                                        result.code = "100";
                                        result.msg = string.Format("{0}参数不完整！", par_getChanpinItemInfo.action);
                                        return result;
                                    }
                                    // Entries are neither trimmed nor de-duplicated; they are
                                    // rejoined unchanged per batch, so splitting here only limits
                                    // how many go into one call.
                                    detail_List = code.Split(',');
                                    List<DsfStockinfo> stockList = new List<DsfStockinfo>();

                                    // Batches are taken until one comes back short; 250 codes give
                                    // batches of 99, 99 and 52, while exactly 198 codes give 99,
                                    // 99 and an empty third batch that ends the loop without a
                                    // query.
                                    do
                                    {
                                        string[] detail_List_Par = detail_List.Skip(outLen * page).Take(outLen).ToArray();
                                        page += 1;
                                        p = detail_List_Par.Count();
                                        if (p != 0)
                                        {
                                            string Str_Par = string.Join(",", detail_List_Par);
                                            string Str_Sql_Par = "EXEC [dbo].[sp_AllItemOnSale] @itemnos = @itemnos";
                                            // Each batch goes to the procedure as a single
                                            // comma-joined string in @itemnos, so the procedure
                                            // itself splits it.
                                            DataSet paras_Ds_Par = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(conn, Str_Sql_Par, new SqlParameter("itemnos", Str_Par));
                                            if (paras_Ds_Par != null)
                                            {
                                                // Only the first result table is read; rows from all
                                                // batches accumulate in stockList.
                                                if (paras_Ds_Par.Tables[0].Rows.Count > 0)
                                                {
                                                    stockList.AddRange(from dr in paras_Ds_Par.Tables[0].Rows.Cast<DataRow>()
                                                                       select new DsfStockinfo
                                                                       {
                                                                           // A NULL qty makes Convert.ToDecimal throw, which
                                                                           // the outer catch turns into a failure result for
                                                                           // the whole request.
                                                                           itemNo = dr["item_no"].ToString(),
                                                                           qty = Convert.ToDecimal(dr["qty"])
                                                                       });
                                                }
                                            }
                                        }
                                    }
                                    while (p == outLen);

                                    obj = stockList;
                                    break;
                                case "getNewItem"://获得指定时间新增款号
                                    get_new_item_par par_getNewItem = (get_new_item_par)Ixdenex.Global.JsonTools.JavaJsonToObject<get_new_item_par>(content);

                                    if (string.IsNullOrEmpty(par_getNewItem.addDate))
                                    {
                                        result = new DsfResult();
                                        result.ok = false;
                                        result.code = "100";
                                        result.msg = string.Format("{0}参数不完整！", par_getNewItem.action);
                                        return result;
                                    }

                                    DateTime startdate;
                                    // The parse, using the current culture, only validates the
                                    // text; the procedure below still receives the original
                                    // addDate string, not startdate.
                                    if (DateTime.TryParse(par_getNewItem.addDate, out startdate) == false)
                                    {
                                        result.msg = string.Format("{0}invalid date", par_getNewItem.action);
                                        result.code = "100";
                                        result.ok = false;
                                        return result;
                                    }
                                    // The date goes in as a SqlParameter rather than being
                                    // concatenated into the SQL text.
                                    string wStrSql = "exec sp_Api_GetNewItemNo @StartDate=@StartDate";
                                    DataSet paras_Ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(conn, wStrSql, new SqlParameter("StartDate", par_getNewItem.addDate));
                                    if (paras_Ds != null)
                                    {
                                        if (paras_Ds.Tables[0].Rows.Count > 0)
                                        {
                                            // Each property copies the raw column value, so DBNull
                                            // values pass through to the serializer and a missing
                                            // column throws into the outer catch; only add_date
                                            // and upd_date are reformatted to yyyy-MM-dd, or an
                                            // empty string when NULL.
                                            var putStockInfo = (from dr in paras_Ds.Tables[0].Rows.Cast<DataRow>()
                                                                select new
                                                                {
                                                                    item_no = dr["item_no"],
                                                                    item_img = dr["item_img"],
                                                                    item_img1 = dr["item_img1"],
                                                                    item_img2 = dr["item_img2"],
                                                                    color_img = dr["color_img"],
                                                                    color_name = dr["color_name"],
                                                                    color_no = dr["color_no"],
                                                                    brand_no = dr["brand_no"],
                                                                    brand_name = dr["brand_name"],
                                                                    cat_code = dr["cat_code"],
                                                                    cat_name = dr["cat_name"],
                                                                    first_in_date = dr["first_in_date"],
                                                                    first_in_price = dr["first_in_price"],
                                                                    first_in_qty_sup = dr["first_in_qty_sup"],
                                                                    future_in_date = dr["future_in_date"],
                                                                    item_name = dr["item_name"],
                                                                    item_size_value = dr["item_size_value"],
                                                                    item_type = dr["item_type"],
                                                                    sm_item_type = dr["sm_item_type"],
                                                                    item_type_query = dr["item_type_query"],
                                                                    min_qty = dr["min_qty"],
                                                                    oem_no = dr["oem_no"],
                                                                    oem_name = dr["oem_name"],
                                                                    comments = dr["comments"],
                                                                    pfl_no = dr["pfl_no"],
                                                                    pfl_name = dr["pfl_name"],
                                                                    price1 = dr["price1"],
                                                                    price = dr["price"],
                                                                    price2 = dr["price2"],
                                                                    price3 = dr["price3"],
                                                                    cost_price = dr["cost_price"],
                                                                    first_cost = dr["first_cost"],
                                                                    remark = dr["remark"],
                                                                    size_no = dr["size_no"],
                                                                    size_name = dr["size_name"],
                                                                    unit = dr["unit"],
                                                                    item_img_s = dr["item_img_s"],
                                                                    spare = dr["spare"],
                                                                    spare1 = dr["spare1"],
                                                                    add_date = dr["add_date"] != System.DBNull.Value ? Convert.ToDateTime(dr["add_date"]).ToString("yyyy-MM-dd") : "",
                                                                    upd_date = dr["upd_date"] != System.DBNull.Value ? Convert.ToDateTime(dr["upd_date"]).ToString("yyyy-MM-dd") : ""
                                                                }).ToList();

                                            obj = putStockInfo;
                                        }

                                    }
                                    break;

                                // Any unknown action, including a missing one, since a null string
                                // in a switch reaches default, fails before any query runs.
                                default:
                                    result = new DsfResult();
                                    result.ok = false;
                                    result.code = "100";
                                    result.msg = "传入action错误！";
                                    return result;

                            }

                            // Reached only after a case breaks, so code "0" and ok true always
                            // come with the serialized obj.
                            result = new DsfResult();
                            result.code = "0";
                            result.data = JsonTools.JavaObjectToJson(obj);
                            result.ok = true;
                        }

                    }

                }

                catch (Exception ex)
                {
                    // The full exception text, stack trace included, goes to the database log,
                    // while the caller sees just ex.Message after a fixed prefix.
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("接口参数调用异常穿入参数", ex.ToString());
                    result = new DsfResult();
                    result.ok = false;
                    result.msg = "F|程序异常:参数解析异常:" + ex.Message;

                    return result;

                }


            }
            else
            {
                result.ok = false;
                result.code = "100";
                result.msg = "传入参数有误！请检查格式！";
            }
            return result;


        }

        /// <summary>
        /// Base request shape: only action is needed to choose the case, and the subclasses add the
        /// fields each case reads.
        /// </summary>
        private class get_data_par_base
        {
            public string action { get; set; }
        }

        private class get_data_par : get_data_par_base
        {
            public string branchNo { get; set; }

            /// <summary>
            /// A comma-separated list of item numbers; a null or empty value is rejected before any
            /// query.
            /// </summary>
            public string itemNo { get; set; }
        }

        private class get_new_item_par : get_data_par_base
        {
            /// <summary>
            /// Date text for getNewItem; it must be non-empty and accepted by DateTime.TryParse
            /// before it reaches the procedure.
            /// </summary>
            public string addDate { get; set; }
        }
    }
}
