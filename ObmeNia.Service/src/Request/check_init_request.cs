/*
 * Answers a check initialization request as a JSON string. It looks up basic data for branch_no,
 * passes the first column of the first returned row into a second query, and collects each
 * resulting row's class_no and type_id. When g_flag is 1, the list is returned together with a
 * sheet number, taken from sheet_no or generated when that is empty; otherwise only the list is
 * returned. Query failures and an empty first result become failed results with an error key, and
 * exceptions become failed results with their message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Tool;
using ObmeNia.Service.Utility;

namespace ObmeNia.Service.Request
{
    internal class check_init_request : base_request, IRequest
    {
        public string branch_no { get; set; }
        public int g_flag { get; set; }
        public string sheet_no { get; set; }
        public string Execute()
        {
            TempInitType table = new TempInitType();

            try
            {
                // The database helper must be set before any query below uses dbHelper.
                SetDbHelper();

                string sqlStr = string.Format(DataService.GET_BASIC_DATA_SQL_2.Get("GET_BASIC_DATA_SQL_2"), EscapeSql(this.branch_no));

                Globals.Result.TigerResult<System.Data.DataTable> result = DataService.GetDataForSql<System.Data.DataTable>(dbHelper, sqlStr);

                if (!result.Result)
                {
                    Globals.Result.TigerResult<List<TempInitType>> error = new Globals.Result.TigerResult<List<TempInitType>>(false, result.ErrMessage);

                    error.ErrKey = "GET_TYPE_CLASS_ERROR";

                    return Newtonsoft.Json.JsonConvert.SerializeObject(error);
                }

                // If the branch has no basic data, the result is INVALID_CLASS_NO with the message
                // stored under AR000080, and the second query never runs.
                if (result.Data.Rows.Count == 0)
                {
                    Globals.Result.TigerResult<List<TempInitType>> error = new Globals.Result.TigerResult<List<TempInitType>>(false, DataService.GET_BASIC_DATA_SQL_2.Get("AR000080"));

                    error.ErrKey = "INVALID_CLASS_NO";

                    return Newtonsoft.Json.JsonConvert.SerializeObject(error);
                }

                // Only the first row's first column is used, even if the first query returns
                // several rows.
                string typeNoSqlStr = string.Format(DataService.GET_INITIALIZE_FLAG_SQL.Get("GET_INITIALIZE_FLAG_SQL"), EscapeSql(Convert.ToString(result.Data.Rows[0][0])));

                Globals.Result.TigerResult<System.Data.DataTable> typeNoDt = DataService.GetDataForSql<System.Data.DataTable>(dbHelper, typeNoSqlStr);

                if (!typeNoDt.Result)
                {
                    Globals.Result.TigerResult<List<TempInitType>> error = new Globals.Result.TigerResult<List<TempInitType>>(false, typeNoDt.ErrMessage);

                    error.ErrKey = "GET_INITIAL_DATA_ERROR";

                    return Newtonsoft.Json.JsonConvert.SerializeObject(error);
                }

                List<TempInitType> list = new List<TempInitType>();

                if (typeNoDt.Data.Rows.Count > 0)
                {
                    foreach (System.Data.DataRow dr in typeNoDt.Data.Rows)
                    {
                        // A fresh TempInitType is created after each Add, so every list entry is a
                        // separate object; reusing one instance would leave all entries showing
                        // the last row.
                        table.class_no = dr["class_no"].ToString();
                        table.type_id = dr["type_id"].ToString();
                        list.Add(table);

                        table = new TempInitType();
                    }
                }

                // An empty second result still succeeds, with an empty list.
                if (g_flag == 1)
                {
                    if (string.IsNullOrEmpty(sheet_no))
                    {
                        // A sheet number is generated with the SYC2 argument only when the caller
                        // supplied none.
                        sheet_no = Utility.Utility.GetSheetNo(dbHelper, "SYC2");
                    }

                    Globals.Result.TigerResult<CheckInitTnfo> cinfo = new Globals.Result.TigerResult<CheckInitTnfo>(true, "");

                    cinfo.Data = new CheckInitTnfo{ sheet_no = sheet_no, limit_info = list };

                    return Newtonsoft.Json.JsonConvert.SerializeObject(cinfo);
                }

                return Newtonsoft.Json.JsonConvert.SerializeObject(new Globals.Result.TigerResult<List<TempInitType>>(true, "") { Data = list });
            }
            catch (Exception ex)
            {
                // Logged under RequestName. The response carries a bool payload, unlike the list
                // payloads of the other paths.
                Logs.Error(RequestName(), ex.Message);
                return Newtonsoft.Json.JsonConvert.SerializeObject(new Globals.Result.TigerResult<bool>(false, ex.Message));
            }
        }

        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private class TempInitType
        {
            /// <summary>
            /// 类型代号
            /// </summary>
            public string type_id { get; set; }

            public string class_no { get; set; }
        }


        private class CheckInitTnfo
        {
            public string sheet_no { get; set; }

            public List<TempInitType> limit_info { get; set; }
        }

        public string RequestName()
        {
            return "check_init_request";
        }
    }
}
