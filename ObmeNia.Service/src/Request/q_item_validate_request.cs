/*
 * Checks an item code against a rule chosen by aciton and returns a JSON TigerResult: "OK", the
 * rule's failure message, or a not-found message. Only "FMT_PUR" defines a rule: the item must be
 * in one of three class1_no codes, and its flag sum must be zero. Exceptions are logged and
 * returned as plain text.
 */
using System;

namespace ObmeNia.Service.Request
{
    public class q_item_validate_request : base_achieve_request, InterFace.IRequest
    {
        public string item_no { get; set; }
        public string branch_no { get; set; }

        public string aciton { get; set; }

        public string Execute()
        {
            try
            {
                string sqlText = string.Empty;
                string msg = string.Empty;
                // Any other aciton leaves sqlText and msg empty, but the query call below still
                // runs.
                if (aciton == "FMT_PUR")
                {
                    // The sum of valid_flag and stop_flag must be 0 for the row to match.
                    sqlText = "SELECT top 1 item_no FROM icitem WHERE class1_no IN ('0201','0202','0205') AND valid_flag + stop_flag = 0 AND item_no = @item_no";
                    msg = "货号必须是聚, 氨 或 RC值";
                }

                var result= Utility.DataService.ExecuteScalar(dbHelper, sqlText, Utility.Utility.CreateDbParameter("@item_no", item_no)).Data;
                if (result != null)
                {
                    // A scalar other than item_no returns a failure with msg. A scalar equal to
                    // item_no returns "OK".
                    if (result.ToString() != item_no)
                    {
                        return Newtonsoft.Json.JsonConvert.SerializeObject(new Globals.Result.TigerResult<string>(false, msg));
                    }
                    return Newtonsoft.Json.JsonConvert.SerializeObject(new Globals.Result.TigerResult<string>("OK"));
                }
                // A null scalar means no row matched, so an existing item outside the classes or
                // with a nonzero flag sum also gets this message.
                return Newtonsoft.Json.JsonConvert.SerializeObject(new Globals.Result.TigerResult<string>(false, "条码不存在"));
            }
            catch (Exception ex)
            {
                Tool.Logs.Error("item validate", ex.Message);
                // This reply is plain text, not JSON, so callers that parse JSON must handle it
                // separately.
                return string.Format("发生异常:{0}{1}", ex.Message, "请联系管理员");
            }
            

        }

        public string RequestName()
        {
            return "q_item_validate_request";
        }
    }
}
