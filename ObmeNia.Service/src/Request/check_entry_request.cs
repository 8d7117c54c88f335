/*
 * Checks a JSON list of sheet detail rows and looks up the sheet and check numbers in the sheet_id
 * table. It then builds one batch of SQL, an update to pdas followed by an insert, update or
 * delete for each detail row, and runs the batch through GetTransactionSql and ExecuteScalar.
 * Every outcome is returned as a serialized TigerResult, and each failure carries its own ErrKey.
 * SetDbHelper runs before the first query because every DataService call uses dbHelper.
 */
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
        /// <summary>
        /// A JSON array of SheetDetail objects. A null or empty value is rejected with
        /// content_is_null before the database is touched.
        /// </summary>
        public string content { get; set; }
        /// <summary>
        /// A value of 1 selects ENTRY mode, which uses the sheet_no given by the caller. Any other
        /// value, including 0, selects CHECK mode, where sheet_no is generated and overwritten.
        /// </summary>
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
                // If content is the JSON literal null, list is null and the Count check throws,
                // which the catch below turns into system_error.
                List<SheetDetail> list = JsonConvert.DeserializeObject<List<SheetDetail>>(this.content);
                if (list.Count <= 0)
                {
                    TigerResult<string> errorResult = new TigerResult<string>(false, "sheet detail is empty");
                    errorResult.ErrKey = "not_sheet";
                    return JsonConvert.SerializeObject(errorResult);
                }
                string sql = string.Empty;
                if (g_flag == 1)
                {
                    if (string.IsNullOrEmpty(sheet_no))
                    {
                        TigerResult<string> errorResult = new TigerResult<string>(false, "sheet no is null");
                        errorResult.ErrKey = "sheet_no_is_null";
                        return JsonConvert.SerializeObject(errorResult);
                    }
                    // Values are placed in the SQL text through EscapeSql, which doubles single
                    // quotes, so O'Brien becomes O''Brien.
                    sql = string.Format("select * from sheet_id where sheet_name='ENTRY' and branch_no='{0}' and sheet_no='{1}'", EscapeSql(branch_no), EscapeSql(sheet_no));
                }
                else
                {
                    sql = string.Format("select * from sheet_id where sheet_name='CHECK'  and branch_no='{0}'", EscapeSql(branch_no));
                }
                TigerResult<DataTable> sheetIdResult = DataService.GetDataForSql<DataTable>(dbHelper, sql);
                if (!sheetIdResult.Result)
                {
                    TigerResult<string> errorResult = new TigerResult<string>(false, "sheet query failed");
                    errorResult.ErrKey = "sheetid_query_fail";
                    return JsonConvert.SerializeObject(errorResult);
                }
                if (sheetIdResult.Data.Rows.Count <= 0)
                {
                    TigerResult<string> errorResult = new TigerResult<string>(false, "sheet id is null");
                    errorResult.ErrKey = "sheetid_is_null";
                    return JsonConvert.SerializeObject(errorResult);
                }
                // Only the first matching row is read. checkNo comes from its branch_no column,
                // and any further rows are ignored.
                string checkNo = sheetIdResult.Data.Rows[0]["branch_no"].ToString();
                // checkNoFlag is true only when end_no reads exactly "01". It is passed to add for
                // inserted rows.
                bool checkNoFlag = sheetIdResult.Data.Rows[0]["end_no"].ToString() == "01";
                if (g_flag == 1)
                {
                    if (string.IsNullOrEmpty(checkNo))
                    {
                        TigerResult<string> errorResult = new TigerResult<string>(false, "sheet id is null");
                        errorResult.ErrKey = "branch_no_is_null";
                        return JsonConvert.SerializeObject(errorResult);
                    }
                    // If cnt is DBNull, ToString gives "" and Convert.ToInt32 throws a
                    // FormatException, which ends in the catch as system_error. Any count above
                    // zero rejects the sheet.
                    if (Convert.ToInt32(sheetIdResult.Data.Rows[0]["cnt"].ToString()) > 0)
                    {
                        TigerResult<string> errorResult = new TigerResult<string>(false, "sheet " + sheet_no + " is not available");
                        errorResult.ErrKey = "sheet_not_available";
                        return JsonConvert.SerializeObject(errorResult);
                    }
                }
                else
                {
                    // Any sheet_no the caller supplied is replaced here. The sheet_id row only
                    // provides checkNo and checkNoFlag in this mode.
                    sheet_no = Utility.Utility.GetSheetNo(dbHelper, "CHECK");
                    if (string.IsNullOrEmpty(sheet_no))
                    {
                        TigerResult<string> errorResult = new TigerResult<string>(false, "get sheet no failed");
                        errorResult.ErrKey = "get_sheet_no_fail";
                        return JsonConvert.SerializeObject(errorResult);
                    }
                }
                // The placeholders are out of order: {0} is sheet_no, {1} is oper_id, {2} is
                // branch_no and {3} is checkNo. The filter stays sheet_type='ENTRY' in both modes,
                // and this update is the first statement in the batch.
                sql = string.Format("update pdas set oper_id='{1}', d_branch_no='{3}' where sheet_type='ENTRY' and sheet_no='{0}' and branch_no='{2}'", EscapeSql(sheet_no), EscapeSql(oper_id), EscapeSql(branch_no), EscapeSql(checkNo));
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.AppendLine(sql);
                for (int i = 0; i < list.Count; i++)
                {
                    SheetDetail detail = list[i];
                    // Fills in a missing state and a missing real_qty before the values are copied
                    // into detailSql.
                    Correcting(detail);
                    check_detail_sql detailSql = new check_detail_sql();
                    detailSql.item_no = detail.item_no;
                    detailSql.real_qty = detail.real_qty;
                    detailSql.sheet_no = sheet_no;
                    detailSql.branch_no = branch_no;
                    detailSql.stock2_qty = detail.stock2_qty;
                    detailSql.use_2unit_flag = use_2unit_flag;
                    detailSql.memo = detail.memo;
                    // i + 1 counts all rows, not just inserts, so an insert in the third row gets
                    // 3. A state other than I, U or D adds no statement for that row.
                    if (detail.state == "I")
                    {
                        stringBuilder.AppendLine(detailSql.add(i + 1, checkNo, checkNoFlag));
                    }
                    if (detail.state == "U")
                    {
                        stringBuilder.AppendLine(detailSql.update());
                    }
                    if (detail.state == "D")
                    {
                        stringBuilder.AppendLine(detailSql.delete());
                    }
                }
                string transactionSql = stringBuilder.ToString();
                // The whole batch is sent as one call with no parameters, and its scalar result is
                // read as an int.
                TigerResult<int> saveResult = DataService.ExecuteScalar<int>(dbHelper, this.GetTransactionSql(transactionSql), new SqlParameter[0]);
                if (!saveResult.Result)
                {
                    Logs.Error("check_entry_request execute", saveResult.ErrKey + ":" + saveResult.ErrMessage);
                    TigerResult<string> errorResult = new TigerResult<string>(false, saveResult.ErrMessage);
                    errorResult.ErrKey = "system_error";
                    return JsonConvert.SerializeObject(errorResult);
                }
                // A scalar of 0 is reported as save_fail even though the call itself succeeded.
                if (saveResult.Data == 0)
                {
                    TigerResult<string> errorResult = new TigerResult<string>(false, "save failed");
                    errorResult.ErrKey = "save_fail";
                    return JsonConvert.SerializeObject(errorResult);
                }
                return JsonConvert.SerializeObject(new TigerResult<string>(true, "success"));
            }
            catch (Exception ex)
            {
                Logs.Error("check_entry_request", ex.ToString());
                // The full exception text, including the stack trace, goes back to the caller in
                // the message.
                TigerResult<string> errorResult = new TigerResult<string>(false, ex.ToString());
                errorResult.ErrKey = "system_error";
                return JsonConvert.SerializeObject(errorResult);
            }
        }

        /// <summary>
        /// Null passes through unchanged, and string.Format renders it as empty text, so the clause
        /// compares against ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Changes the given object in place, so list entries keep the defaulted state and
        /// real_qty.
        /// </summary>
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

        /// <summary>
        /// Returns a fixed name, whatever the request content.
        /// </summary>
        public string RequestName()
        {
            return "check_entry_response";
        }
    }
}
