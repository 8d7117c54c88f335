using Globals.Result;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Models;
using ObmeNia.Service.Tool;
using ObmeNia.Service.Utility;

namespace ObmeNia.Service.Request
{
    public class check_entry_request : base_request, IRequest
    {
        public string branch_no { get; set; }
        public string use_2unit_flag { get; set; }
        public string content { get; set; }
        public int g_flag { get; set; }
        public string sheet_no { get; set; }
        public string Execute()
        {
            if (string.IsNullOrEmpty(content))
            {
                TigerResult<string> tigerResult = new TigerResult<string>(false, "content is null");
                tigerResult.ErrKey = "content_is_null";
                return JsonConvert.SerializeObject(tigerResult);
            }
            try
            {
                SetDbHelper();
                List<SheetDetail> list = JsonConvert.DeserializeObject<List<SheetDetail>>(this.content);
                if (list.Count <= 0)
                {
                    TigerResult<string> tigerResult3 = new TigerResult<string>(false, "sheet detail is empty");
                    tigerResult3.ErrKey = "not_sheet";
                    return JsonConvert.SerializeObject(tigerResult3);
                }
                string text = string.Empty;
                if (g_flag == 1)
                {
                    if (string.IsNullOrEmpty(sheet_no))
                    {
                        TigerResult<string> tigerResult3 = new TigerResult<string>(false, "sheet no is null");
                        tigerResult3.ErrKey = "sheet_no_is_null";
                        return JsonConvert.SerializeObject(tigerResult3);
                    }
                    text = string.Format("select * from sheet_id where sheet_name='ENTRY' and branch_no='{0}' and sheet_no='{1}'", EscapeSql(branch_no), EscapeSql(sheet_no));
                }
                else
                {
                    text = string.Format("select * from sheet_id where sheet_name='CHECK'  and branch_no='{0}'", EscapeSql(branch_no));
                }
                TigerResult<DataTable> tigerResult2 = DataService.GetDataForSql<DataTable>(dbHelper, text);
                if (!tigerResult2.Result)
                {
                    TigerResult<string> tigerResult3 = new TigerResult<string>(false, "sheet query failed");
                    tigerResult3.ErrKey = "sheetid_query_fail";
                    return JsonConvert.SerializeObject(tigerResult3);
                }
                if (tigerResult2.Data.Rows.Count <= 0)
                {
                    TigerResult<string> tigerResult3 = new TigerResult<string>(false, "sheet id is null");
                    tigerResult3.ErrKey = "sheetid_is_null";
                    return JsonConvert.SerializeObject(tigerResult3);
                }
                string str = tigerResult2.Data.Rows[0]["branch_no"].ToString();
                bool flag = tigerResult2.Data.Rows[0]["end_no"].ToString() == "01";
                if (g_flag == 1)
                {
                    if (string.IsNullOrEmpty(str))
                    {
                        TigerResult<string> tigerResult3 = new TigerResult<string>(false, "sheet id is null");
                        tigerResult3.ErrKey = "branch_no_is_null";
                        return JsonConvert.SerializeObject(tigerResult3);
                    }
                    if (Convert.ToInt32(tigerResult2.Data.Rows[0]["cnt"].ToString()) > 0)
                    {
                        TigerResult<string> tigerResult3 = new TigerResult<string>(false, "sheet " + sheet_no + " is not available");
                        tigerResult3.ErrKey = "sheet_not_available";
                        return JsonConvert.SerializeObject(tigerResult3);
                    }
                }
                else
                {
                    sheet_no = Utility.Utility.GetSheetNo(dbHelper, "CHECK");
                    if (string.IsNullOrEmpty(sheet_no))
                    {
                        TigerResult<string> tigerResult3 = new TigerResult<string>(false, "get sheet no failed");
                        tigerResult3.ErrKey = "get_sheet_no_fail";
                        return JsonConvert.SerializeObject(tigerResult3);
                    }
                }
                text = string.Format("update pdas set oper_id='{1}', d_branch_no='{3}' where sheet_type='ENTRY' and sheet_no='{0}' and branch_no='{2}'", EscapeSql(sheet_no), EscapeSql(oper_id), EscapeSql(branch_no), EscapeSql(str));
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.AppendLine(text);
                for (int i = 0; i < list.Count; i++)
                {
                    SheetDetail detail = list[i];
                    Correcting(detail);
                    check_detail_sql check_detail_sql = new check_detail_sql();
                    check_detail_sql.item_no = detail.item_no;
                    check_detail_sql.real_qty = detail.real_qty;
                    check_detail_sql.sheet_no = sheet_no;
                    check_detail_sql.branch_no = branch_no;
                    check_detail_sql.stock2_qty = detail.stock2_qty;
                    check_detail_sql.use_2unit_flag = use_2unit_flag;
                    check_detail_sql.memo = detail.memo;
                    check_detail_sql check_detail_sql2 = check_detail_sql;
                    if (detail.state == "I")
                    {
                        stringBuilder.AppendLine(check_detail_sql2.add(i + 1, str, flag));
                    }
                    if (detail.state == "U")
                    {
                        stringBuilder.AppendLine(check_detail_sql2.update());
                    }
                    if (detail.state == "D")
                    {
                        stringBuilder.AppendLine(check_detail_sql2.delete());
                    }
                }
                string transactionSql = stringBuilder.ToString();
                TigerResult<int> tigerResult5 = DataService.ExecuteScalar<int>(dbHelper, this.GetTransactionSql(transactionSql), new SqlParameter[0]);
                if (!tigerResult5.Result)
                {
                    Logs.Error("check_entry_request execute", tigerResult5.ErrKey + ":" + tigerResult5.ErrMessage);
                    TigerResult<string> tigerResult6 = new TigerResult<string>(false, tigerResult5.ErrMessage);
                    tigerResult6.ErrKey = "system_error";
                    return JsonConvert.SerializeObject(tigerResult6);
                }
                if (tigerResult5.Data == 0)
                {
                    TigerResult<string> tigerResult7 = new TigerResult<string>(false, "save failed");
                    tigerResult7.ErrKey = "save_fail";
                    return JsonConvert.SerializeObject(tigerResult7);
                }
                return JsonConvert.SerializeObject(new TigerResult<string>(true, "success"));
            }
            catch (Exception ex)
            {
                Logs.Error("check_entry_request", ex.ToString());
                TigerResult<string> tigerResult8 = new TigerResult<string>(false, ex.ToString());
                tigerResult8.ErrKey = "system_error";
                return JsonConvert.SerializeObject(tigerResult8);
            }
        }

        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private void Correcting(SheetDetail obj)
        {
            if (string.IsNullOrEmpty(obj.state))
            {
                obj.state = "I";
            }
            if (string.IsNullOrEmpty(obj.real_qty))
            {
                obj.real_qty = "0";
            }
        }

        public string RequestName()
        {
            return "check_entry_response";
        }
    }
}
