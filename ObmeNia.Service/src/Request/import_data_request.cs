/*
 * Imports sheet data into the sheets table and then runs the pr_app_mrp_import_data stored
 * procedure on it. Execute takes the sheets either from a JSON file matched under the upload
 * folder for this serial_no and key, or from a single JSON sheet in sheetdata, and hands them to
 * DataOper, which calls Save for each sheet in turn. Save fills in defaults on the sheet header
 * and its details, builds one batch of insert, update or delete statements tagged with a new guid,
 * and runs the batch. It then calls the procedure with that guid. Save calls SetDbHelper first,
 * because GetPayDate and the procedure call both use the dbHelper it sets.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Data.SqlClient;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Models;
using ObmeNia.Service.Tool;
using Newtonsoft.Json;
using System.Linq;
using System.Text;
using ObmeNia.Service.Utility;
using Globals.Result;
using TigerPay.Models;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 导入Excel数据
    /// </summary>
    public class import_data_request : base_request, IRequest
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public string key { get; set; }

        /// <summary>
        /// excel文件名称
        /// </summary>
        public string filename { get; set; }

        /// <summary>
        /// 门店编号
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 导入数据
        /// </summary>
        public string sheetdata { get; set; }


        /// <summary>
        /// Always returns a serialized TigerResult. Any exception from reading the file, parsing
        /// JSON or saving is logged and returned as a failed result carrying the exception message,
        /// so it is not thrown to the caller.
        /// </summary>
        public string Execute()
        {
            string strResult;
            try
            {
                // An empty sheetdata selects the upload-file path. Otherwise sheetdata is parsed
                // as one SheetInfo.
                if (string.IsNullOrEmpty(sheetdata))
                {
                    List<SheetInfo> SheetInfos = null;
                    string[] files = null;
                    string uploadRoot = Utility.Utility.getCurrentPath(serial_no, "\\upload");
                    string path = uploadRoot + "\\" + key;
                    // The folder is searched only when it resolves inside the upload root, and
                    // each match must also resolve inside that folder. Otherwise files stays empty
                    // and the request fails as a missing file. filename is used as a
                    // Directory.GetFiles search pattern, so a wildcard can match several files.
                    files = IsInsideFolder(uploadRoot, path)
                        ? Directory.GetFiles(path, filename).Where(f => IsInsideFolder(path, f)).ToArray()
                        : new string[0];

                    // Runs at most once: only the first matched file is read, and it must hold a
                    // JSON array of SheetInfo.
                    while (files.Count() != 0)
                    {
                        SheetInfos = JsonConvert.DeserializeObject<List<SheetInfo>>(File.ReadAllText(files[0]));
                        break;
                    }

                    if (files.Count() == 0)
                    {
                        var failed = new TigerResult<string>(false, "文件上传失败，请重试");
                        failed.ErrKey = "文件不存在";
                        strResult = JsonConvert.SerializeObject(failed);
                        return strResult;
                    }

                    //处理数据
                    var result = DataOper(SheetInfos);

                    //保存后备份文件到归档目录
                    if (result.Result)
                    {
                        // Only after a successful import is the file renamed within the same
                        // folder, with every occurrence of key in its name replaced by "ok". For
                        // example, key "import" turns "import_01.json" into "ok_01.json". A failed
                        // import leaves the file where it is.
                        var fileInfo = new FileInfo(files[0]);
                        fileInfo.MoveTo(path + "\\" + fileInfo.Name.Replace(key, "ok"));
                    }

                    strResult = JsonConvert.SerializeObject(result);
                }
                else
                {
                    //直接接收json数据
                    List<SheetInfo> objs = new List<SheetInfo>();
                    // A single sheet object, not a list, is expected here, and it is wrapped in a
                    // one-item list.
                    objs.Add(JsonConvert.DeserializeObject<SheetInfo>(sheetdata));
                    strResult = JsonConvert.SerializeObject(DataOper(objs));
                }
            }
            catch (Exception ex)
            {
                Logs.Error("导入Excel", ex.ToString());
                var errorResult = new TigerResult<string>(false, ex.Message);
                errorResult.ErrKey = "导入Excel出现异常";
                strResult = JsonConvert.SerializeObject(errorResult);
            }

            return strResult;
        }

        /// <summary>
        /// Saves the sheets in order and joins their non-empty messages with ";", so messages "A"
        /// and "B" give "A;B". The first sheet whose Save returns an empty message stops the loop
        /// with a failed "导入失败" result, and sheets saved before it stay saved. An empty list yields
        /// success with an empty string.
        /// </summary>
        private TigerResult<string> DataOper(List<SheetInfo> objs)
        {
            string result = string.Empty;

            foreach (var sheet in objs)
            {
                string msg = Save(sheet);
                if (!string.IsNullOrEmpty(msg))
                {
                    if (result != "") result += ";";
                    result += msg;
                }
                else
                {
                    return new TigerResult<string>(false, "导入失败");
                }
            }

            return new TigerResult<string>(result);
        }


        /// <summary>
        /// Changes the sheet and its details in place. Returns the first cell of the procedure's
        /// first result table, or "" when the procedure returns no table. Exceptions are logged and
        /// rethrown.
        /// </summary>
        public string Save(SheetInfo sheet)
        {
            // Must run before any database call in this method, including the GetPayDate call
            // inside the loop.
            SetDbHelper();

            // oper_date is always overwritten with today's date, even when the sheet supplies one.
            sheet.oper_date = DateTime.Now.ToString("yyyy-MM-dd");

            // Header defaults: branch_no and oper_id come from the request, valid_date is set
            // seven days ahead, and work_date is set to today.
            if (string.IsNullOrEmpty(sheet.branch_no))
            {
                sheet.branch_no = branch_no; //将传入的branch_no付给sheet.branch_no
            }

            if (string.IsNullOrEmpty(sheet.oper_id))
            {
                sheet.oper_id = oper_id;
            }

            if (string.IsNullOrEmpty(sheet.valid_date))
            {
                sheet.valid_date = DateTime.Now.AddDays(7).ToString("yyyy-MM-dd");
            }

            if (string.IsNullOrEmpty(sheet.work_date))
            {
                sheet.work_date = DateTime.Now.ToString("yyyy-MM-dd");
            }

            // sup_no takes precedence over cust_no when both are set. With neither, supcust_no
            // keeps its own value, and a null becomes "".
            if (!string.IsNullOrEmpty(sheet.cust_no))
            {
                sheet.supcust_no = sheet.cust_no;
            }

            if (!string.IsNullOrEmpty(sheet.sup_no))
            {
                sheet.supcust_no = sheet.sup_no;
            }

            if (string.IsNullOrEmpty(sheet.supcust_no))
            {
                sheet.supcust_no = "";
            }

            // This applies only to sheets without a sheet_no. A work_date that fails to parse or
            // is not today is logged and reset to today. A parseable valid_date on or before today
            // is pushed seven days ahead, while an unparseable one is left as is.
            if (string.IsNullOrEmpty(sheet.sheet_no))
            {
                DateTime workDate;
                if (!DateTime.TryParse(sheet.work_date, out workDate) || workDate.Date != DateTime.Now.Date)
                {
                    ObmeNia.Service.Tool.Logs.Debug("导入Excel",
                        string.Format("{0},{1},{2}", serial_no, sheet.sheet_type, JsonTools.SerializeObject(sheet)));
                    sheet.work_date = DateTime.Now.ToString("yyyy-MM-dd");
                }

                DateTime validDate;
                if (DateTime.TryParse(sheet.valid_date, out validDate) && validDate.Date <= DateTime.Now.Date)
                {
                    sheet.valid_date = DateTime.Now.AddDays(7).ToString("yyyy-MM-dd");
                }
            }

            // One guid tags every statement in this batch and is passed to the procedure
            // afterwards.
            string guid = Guid.NewGuid().ToString();
            StringBuilder sql = new StringBuilder();
            // Line numbers count down, so with 3 details the first gets "3" and the last gets "1".
            // A detail with an unrecognized state writes nothing but still uses up a number.
            int count = sheet.Details.Count();
            foreach (var r in sheet.Details)
            {
                Correcting(r);
                r.line_no = count.ToString();

                // A detail's own valid_date overrides the header's unless it is empty or "0".
                string valid_date = sheet.valid_date;
                if (!string.IsNullOrEmpty(r.valid_date) && r.valid_date != "0")
                {
                    valid_date = r.valid_date;
                }

                // id is the counterparty that add writes. SO and SS replace valid_date with the
                // supplier pay date, querying once per detail and formatting it in DateTime's
                // default current-culture format. Other types except GO, when the header has no
                // supcust_no, use the detail's sup_no or "".
                string id = sheet.supcust_no;
                if (sheet.sheet_type == Models.SheetType.SO || sheet.sheet_type == Models.SheetType.SS)
                {
                    //儲存有效日期和供應商日結日期
                    valid_date = GetPayDate(id).ToString();
                }
                else if (sheet.sheet_type != Models.SheetType.GO && string.IsNullOrEmpty(sheet.supcust_no))
                {
                    if (!string.IsNullOrEmpty(r.sup_no))
                    {
                        id = r.sup_no;
                    }
                    else
                    {
                        id = "";
                    }
                }

                // RI and RO override valid_date with today at midnight, in DateTime's default
                // string format.
                if (sheet.sheet_type == Models.SheetType.RI || sheet.sheet_type == Models.SheetType.RO)
                {
                    valid_date = DateTime.Now.Date.ToString();
                }

                // IO uses the destination branch as the counterparty, overriding the choice made
                // above.
                if (sheet.sheet_type == Models.SheetType.IO)
                {
                    id = sheet.d_branch_no;
                }

                // After Correcting, an empty state has already become "add". Update and delete
                // ignore id and use the detail's sup_no, falling back to the header's supcust_no.
                if (r.state == "" || r.state == "add")
                {
                    sql.Append(@add(guid, sheet.work_date, sheet.branch_no, id, sheet.oper_date, valid_date,
                        sheet.remark, sheet.voucher_no, r));
                }

                if (r.state == "update")
                {
                    sql.Append(@update(guid, sheet.work_date, sheet.branch_no,
                        string.IsNullOrEmpty(r.sup_no) ? sheet.supcust_no : r.sup_no, sheet.oper_date, valid_date,
                        sheet.remark, r));
                }

                if (r.state == "delete")
                {
                    sql.Append(@delete(guid, sheet.work_date, sheet.branch_no,
                        string.IsNullOrEmpty(r.sup_no) ? sheet.supcust_no : r.sup_no, sheet.oper_date, valid_date, r));
                }

                count--;
            }

            try
            {
                // When a sheet_no is given, a query runs first. A failed query, or a scalar result
                // of "1", aborts the import before any detail statement runs.
                if (!string.IsNullOrEmpty(sheet.sheet_no))
                {
                    List<SqlParameter> parameter = new List<SqlParameter>()
                    {
                        Utility.Utility.CreateDbParameter("@sheet_no", sheet.sheet_no),
                        Utility.Utility.CreateDbParameter("@sheet_type", sheet.sheet_type.ToString())
                    };

                    var result = ObmeNia.Service.Utility.DataService.ExecuteScalar<string>(dbHelper, @"select top 1 sheet_no from #temp", parameter.ToArray());
                    if (!result.Result)
                    {
                        throw new Exception("查询需要导入的单据，出现异常！");
                    }
                    if (result.Data == "1")
                    {
                        throw new Exception("该单据不允许导入");
                    }
                }

                // All detail statements run as one batch. On failure, the whole SQL text is logged
                // and an exception is thrown.
                var insertres = ObmeNia.Service.Utility.DataService.ExecuteNonQuery(dbHelper, sql.ToString());
                if (!insertres.Result)
                {
                    ObmeNia.Service.Tool.Logs.Debug("批量导入", sql.ToString());
                    ObmeNia.Service.Tool.Logs.Error("保存需要导入的单据到临时表，出现异常！", insertres.ErrMessage);
                    throw new Exception(insertres.ErrKey + ":" + insertres.ErrMessage);
                }

                return pr_app_mrp_import_data(guid, sheet.sheet_no, sheet.sheet_type, sheet.sale_man, sheet.approve_flag, oper_id);
            }
            catch (Exception error)
            {
                ObmeNia.Service.Tool.Logs.Error("批量导入保存出现异常", error.ToString());
                throw error;
            }
        }

        /// <summary>
        /// Asks the procedure pr_sup_get_paydate for the supplier's pay date as of now. A failed
        /// result falls back to the current time instead of throwing. dbHelper must already be set.
        /// </summary>
        public DateTime GetPayDate(string sup_no)
        {
            string sql;
            sql = "pr_sup_get_paydate";
            List<SqlParameter> plist = new List<SqlParameter>();
            plist.Add(Utility.Utility.CreateDbParameter("@return_request_type", "pr_sup_get_paydate"));
            plist.Add(Utility.Utility.CreateDbParameter("@sup_no", sup_no));
            plist.Add(Utility.Utility.CreateDbParameter("@oper_date", DateTime.Now));
            var result = ObmeNia.Service.Utility.DataService.ExecuteScalar<DateTime>(dbHelper, sql, plist.ToArray());
            if (result.Result)
            { return result.Data; }
            else
            { return DateTime.Now; }
        }

        /// <summary>
        /// Fills missing detail fields. state defaults to "add", price and real_qty copy sale_price
        /// and sale_qty when only the latter are given, and all four numeric strings get zero
        /// defaults. For example, sale_price "12.5" with no price gives price "12.5", while with
        /// neither set, sale_price becomes "0" and price "0.00". The copies must run before the
        /// zero defaults; otherwise price would already be "0.00" and a given sale_price would
        /// never reach it.
        /// </summary>
        private void Correcting(SheetDetail obj)
        {
            if (string.IsNullOrEmpty(obj.state))
            {
                obj.state = "add";
            }

            if (!string.IsNullOrEmpty(obj.sale_price) && string.IsNullOrEmpty(obj.price))
            {
                obj.price = obj.sale_price;
            }

            if (!string.IsNullOrEmpty(obj.sale_qty) && string.IsNullOrEmpty(obj.real_qty))
            {
                obj.real_qty = obj.sale_qty;
            }

            if (string.IsNullOrEmpty(obj.sale_price))
            {
                obj.sale_price = "0";
            }

            if (string.IsNullOrEmpty(obj.sale_qty))
            {
                obj.sale_qty = "0";
            }

            if (string.IsNullOrEmpty(obj.price))
            {
                obj.price = "0.00";
            }

            if (string.IsNullOrEmpty(obj.real_qty))
            {
                obj.real_qty = "0.0000";
            }
        }

        /// <summary>
        /// Fills defaults before calling the procedure. sale_man falls back to oper_id_ and then to
        /// "888888", a null sheet_no becomes "", and approve_flag is sent as a boolean that is true
        /// only for "1". Returns the first cell of the first row of the first table, or "" when
        /// there are no tables. Errors are logged and rethrown.
        /// </summary>
        internal string pr_app_mrp_import_data(string guid, string sheet_no, Models.SheetType sheet_type, string sale_man, string approve_flag, string oper_id_)
        {
            string sql = @"exec pr_app_mrp_import_data @guid, @sheet_no, @sheet_type, @sale_man,@approve_flag,@oper_id";
            try
            {
                if (string.IsNullOrEmpty(sale_man))
                {
                    sale_man = oper_id_;
                }

                if (string.IsNullOrEmpty(sale_man))
                {
                    sale_man = "888888";
                }

                if (string.IsNullOrEmpty(sheet_no))
                {
                    sheet_no = "";
                }

                if (string.IsNullOrEmpty(approve_flag))
                {
                    approve_flag = "0";
                }

                List<System.Data.Common.DbParameter> plist = new List<System.Data.Common.DbParameter>();
                plist.Add(Utility.Utility.CreateDbParameter("@sheet_type", sheet_type.ToString()));
                plist.Add(Utility.Utility.CreateDbParameter("@request_type", "pr_app_mrp_import_data"));
                plist.Add(Utility.Utility.CreateDbParameter("@guid", guid));
                plist.Add(Utility.Utility.CreateDbParameter("@oper_id", oper_id_));
                plist.Add(Utility.Utility.CreateDbParameter("@sale_man", sale_man));
                plist.Add(Utility.Utility.CreateDbParameter("@sheet_no", sheet_no));
                plist.Add(Utility.Utility.CreateDbParameter("@approve_flag", approve_flag == "1"));

                var res =
                    ObmeNia.Service.Utility.DataService.ExecuteDataSet(this.dbHelper, sql,
                        plist.ToArray());
                if (!res.Result)
                {
                    throw new Exception(res.ErrKey + ":" + res.ErrMessage);
                }

                if (res.Data.Tables.Count > 0)
                {

                    return
                    res.Data.Tables[0].Rows[0]
                    [0].ToString();
                }
                else
                {
                    return "";
                }
            }
            catch(Exception ex)
            {
                ObmeNia.Service.Tool.Logs.Error("pr_app_mrp_import_data", ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Builds one INSERT for a detail. The valid_date and voucher_no columns and their
        /// placeholders are appended only when non-empty, which keeps the column and value lists
        /// aligned; string.Format ignores the unused arguments. For example, an empty valid_date
        /// with voucher_no "V1" adds ",voucher_no" and ",'{16}'" and skips {15}. valid_date must
        /// not be null, because Trim is called on it.
        /// </summary>
        internal string add(string guid, string work_date, string branch_no_, string supcust_no, string oper_date,
            string valid_date, string remark, string voucher_no, SheetDetail details)
        {
            valid_date = valid_date.Trim();
            var stringBuilder = new StringBuilder();

            stringBuilder.Append(@"insert into sheets (item_no,branch_no,real_qty,price,sale_qty,sale_price,supcust_no,other1,remark,stockup_qty,employee_no,oper_date,guid,line_no,work_date");
            if (!string.IsNullOrEmpty(valid_date))
            {
                stringBuilder.Append(",valid_date");
            }

            if (!string.IsNullOrEmpty(voucher_no))
            {
                stringBuilder.Append(",voucher_no");
            }

            stringBuilder.Append(")");
            // {9} and {10} are left unquoted, so stockup_qty and employee_no receive the SQL
            // literal null.
            stringBuilder.Append(" values ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}',{9},{10},'{11}','{12}','{13}','{14}'");
            if (!string.IsNullOrEmpty(valid_date))
            {
                stringBuilder.Append(",'{15}'");
            }

            if (!string.IsNullOrEmpty(voucher_no))
            {
                stringBuilder.Append(",'{16}'");
            }

            stringBuilder.Append(");");

            // Each value passes through EscapeSql. other1 is trimmed, and a missing other1 becomes
            // "".
            return string.Format(stringBuilder.ToString(),
                EscapeSql(details.item_no),
                EscapeSql(branch_no_),
                EscapeSql(details.real_qty),
                EscapeSql(details.price),
                EscapeSql(details.sale_qty),
                EscapeSql(details.sale_price),
                EscapeSql(supcust_no),
                string.IsNullOrEmpty(details.other1) ? "" : EscapeSql(details.other1.Trim()),
                EscapeSql(remark),
                "null",
                "null",
                EscapeSql(oper_date),
                EscapeSql(guid),
                EscapeSql(details.line_no),
                EscapeSql(work_date),
                EscapeSql(valid_date),
                EscapeSql(voucher_no));

        }

        /// <summary>
        /// Builds an UPDATE matched on item_no and branch_no only. work_date is not used, and every
        /// value is quoted after EscapeSql.
        /// </summary>
        internal string @update(string guid, string work_date, string branch_no_, string supcust_no, string oper_date,
            string valid_date, string remark, SheetDetail di)
        {
            return string.Format(@"update sheets set real_qty = '{5}'
                        ,price = '{6}'
                        ,sale_qty = '{7}'
                        ,sale_price = '{8}'
                        ,supcust_no = '{2}'
                        ,oper_date = '{3}'
                        ,guid = '{4}'
                        ,remark = '{11}'
                        ,valid_date = '{9}'
                        ,other1 = '{10}'
                        where item_no ='{0}' and branch_no = '{1}';",
                EscapeSql(di.item_no), EscapeSql(branch_no_), EscapeSql(supcust_no), EscapeSql(oper_date),
                EscapeSql(guid), EscapeSql(di.real_qty), EscapeSql(di.price), EscapeSql(di.sale_qty),
                EscapeSql(di.sale_price), EscapeSql(valid_date), EscapeSql(di.other1), EscapeSql(remark)
                );
        }

        /// <summary>
        /// Deletes rows matched on item_no, branch_no and supcust_no. Arguments after {2} do not
        /// appear in the format string and are ignored.
        /// </summary>
        internal string @delete(string guid, string work_date, string branch_no_, string supcust_no,
            string oper_date, string valid_date, SheetDetail di)
        {
            return string.Format(@"delete from sheets where item_no ='{0}' and branch_no = '{1}' and supcust_no = '{2}';",

                EscapeSql(di.item_no), EscapeSql(branch_no_), EscapeSql(supcust_no), EscapeSql(oper_date), EscapeSql(guid));
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL literal. Null is
        /// returned as null, which string.Format renders as empty.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private static bool IsInsideFolder(string baseFolder, string candidate)
        {
            string root = Path.GetFullPath(baseFolder).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(candidate);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        public string RequestName()
        {
            return "import_data";
        }
    }
}
