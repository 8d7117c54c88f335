/*
 * Handles a supplier add or update request. The JSON in content is parsed into a supplicert_info,
 * a pinyin string is derived from the supplier name, and requset_type picks which SQL template is
 * filled. Adds run as a query whose first row reports a count and a message, while updates leave
 * the switch and run as a non-query. Every outcome comes back as a serialized JSON string, and
 * every value put into the SQL passes through EscapeSql.
 */
using System;
using ObmeNia.Service;
using ObmeNia.Service.Tool;
using ObmeNia.Service.Utility;
using Newtonsoft.Json;
using System.Data;

namespace ObmeNia.Service.Request
{
    public class ba_suppliert_request : base_request, ObmeNia.Service.InterFace.IRequest
    {
        #region 属性

        /// <summary>
        /// content
        /// </summary>		
        public string content { get; set; }

        /// <summary>
        /// 请求类型
        /// </summary>		
        public string requset_type { get; set; }

        #endregion

        public string Execute()
        {
            string sql = string.Empty;

            supplicert_info sup = null;

            string sup_py = null;

            // A null result is treated as malformed JSON; no field-level checks are made beyond
            // this.
            sup = JsonTools.DeserializeJsonToObject<supplicert_info>(content);

            if (sup == null)
            {
                var result_null = new Globals.Result.IxdenexResult<string>(false, Resource.Message.PARAM_ERROR);

                result_null.ErrKey = Resource.Message.JSON_FORMAT_ERROR;

                return JsonConvert.SerializeObject(result_null);
            }

            // Computed once before the switch because both the insert and update templates take it
            // as an argument.
            sup_py = PymUtility.GetPYString(sup.sup_name);

            switch (requset_type)
            {
                case IxdenexService.REQUEST_TYPE_ADD:

                    // Argument order must match the placeholders of INSERT_SUPPLICERT_SQL; here
                    // oper_id comes before sup_type, but in the update call it comes after.
                    sql = string.Format(SUPPLIERINFO.INSERT_SUPPLICERT_SQL, EscapeSql(sup.sup_no), EscapeSql(sup.sup_name), EscapeSql(sup.region_no), EscapeSql(oper_id), EscapeSql(sup.sup_type), EscapeSql(sup_py), EscapeSql(sup.sup_linkman_b), EscapeSql(sup.sup_address_b), EscapeSql(sup.mobile_no), EscapeSql(sup.other1));

                    // The insert template is run as a query rather than a non-query because its
                    // first result row carries the cnt and msg columns that decide the outcome.
                    var result_count = ObmeNia.Service.Utility.DataService.GetDataForSql<DataTable>(dbHelper, sql);

                    if (result_count.Result)
                    {
                        // A cnt of "0" means success with empty data; any other value, such as
                        // "1", returns that row's msg as the error under the supplier-exists key.
                        if (result_count.Data.Rows[0]["cnt"].ToString() == "0")
                        {
                            return JsonConvert.SerializeObject(new Globals.Result.IxdenexResult<string>(""));
                        }
                        else
                        {
                            var result_child = new Globals.Result.IxdenexResult<string>(false, result_count.Data.Rows[0]["msg"].ToString());

                            result_child.ErrKey = Resource.Message.SUPPLIER_ADD_EXISTS;

                            return JsonConvert.SerializeObject(result_child);
                        }
                    }
                    else
                    {
                        // The query itself failed, so its error message is passed on under the
                        // add-error key.
                        var error_result = new Globals.Result.IxdenexResult<string>(false, result_count.ErrMessage);

                        error_result.ErrKey = Resource.Message.SUPPLIER_ADD_ERROR;

                        return JsonConvert.SerializeObject(error_result);
                    }
                case IxdenexService.REQUEST_TYPE_UPDATE:

                    sql = string.Format(SUPPLIERINFO.UPDATE_SUPPLICERT_SQL, EscapeSql(sup.sup_no), EscapeSql(sup.sup_name), EscapeSql(sup.region_no), EscapeSql(sup.sup_type), EscapeSql(oper_id), EscapeSql(sup_py), EscapeSql(sup.sup_linkman_b), EscapeSql(sup.sup_address_b), EscapeSql(sup.mobile_no), EscapeSql(sup.other1));
                    // Only the update case reaches the shared ExecuteNonQuery below; the add and
                    // default cases return inside the switch.
                    break;
                default:

                    var result_error = new Globals.Result.IxdenexResult<string>(false, Resource.Message.PARAM_ERROR);

                    result_error.ErrKey = Resource.Message.NOT_FIND_JOIN_TYPE;
                    return JsonConvert.SerializeObject(result_error);
            }

            var result_value = ObmeNia.Service.Utility.DataService.ExecuteNonQuery(dbHelper, sql);

            if (result_value.Result)
            {
                // On success the DataService result itself is serialized, not a new IxdenexResult.
                return JsonConvert.SerializeObject(result_value);
            }
            else
            {
                var result_error = new Globals.Result.IxdenexResult<string>(false, result_value.ErrMessage);

                result_error.ErrKey = Resource.Message.COM_ERROR;

                return JsonConvert.SerializeObject(result_error);
            }
        }

        /// <summary>
        /// 请求名
        /// </summary>
        public string RequestName()
        {
            return IxdenexService.SERVICE_NAME_SUPPLICERTINFO;
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null stays null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
