/*
 * Validates and saves one sheet sent as JSON, and always answers with a JSON-serialized
 * TigerResult rather than throwing. save_sheet_request.Execute deserializes jsondata into a
 * SheetInfo and uses its sheet_type to choose which header fields must be non-empty. It then
 * requires a non-empty Details collection and hands the sheet to import_data_request.Save,
 * carrying over the branch plus oper_id, serial_no and uuid from this request. query_sheet_master
 * is a separate flat record of sheet header fields.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Globals.Enum;
using Globals.Result;
using ObmeNia.Service.Models;
using ObmeNia.Service.InterFace;
namespace ObmeNia.Service.Request
{
    /// <summary>
    /// Every field is a string, amounts, quantities and oper_date included, so any numeric or date
    /// parsing is left to whoever reads these values.
    /// </summary>
    public class query_sheet_master
    {
        /// <summary>
        ///  单号
        /// </summary>
        public string id { get; set; }
        /// <summary>
        ///  单据号
        /// </summary>
        public string sheet_no { get; set; }
        /// <summary>
        ///  机构代码
        /// </summary>
        public string branch_no { get; set; }
        ///机构名字
        public string branch_name { get; set; }
        /// <summary>
        ///  目标机构代码
        /// </summary>
        public string d_branch_no { get; set; }
        /// <summary>
        /// Display name that accompanies d_branch_no, as supcust_name accompanies supcust_no.
        /// </summary>
        public string d_branch_name { get; set; }
        /// <summary>
        ///  客户供应商代码
        /// </summary>
        public string supcust_no { get; set; }
        public string supcust_name { get; set; }
        /// <summary>
        ///  开单标识
        /// </summary>
        public string sheet_flag { get; set; }
        /// <summary>
        ///  审核标识
        /// </summary>
        public string approve_flag { get; set; }
        /// <summary>
        ///  日期
        /// </summary>
        public string oper_date { get; set; }
        /// <summary>
        ///  单据总金额
        /// </summary>
        public string sheet_amt { get; set; }
        /// <summary>
        ///  单据总数量
        /// </summary>
        public string sheet_qty { get; set; }
        /// <summary>
        ///  总商品数
        /// </summary>
        public string item_qty { get; set; }
        /// <summary>
        ///  操作员代码
        /// </summary>
        public string oper_id { get; set; }
        /// <summary>
        ///  操作员名称
        /// </summary>
        public string oper_name { get; set; }
        /// <summary>
        ///  单据号
        /// </summary>
        public string voucher_no { get; set; }
        /// <summary>
        ///  单据状态
        /// </summary>
        public string order_status { get; set; }
        ///备注
        public string remark { get; set; }
    }
    /// <summary>
    /// oper_id, serial_no and uuid come from base_request and are copied into the import request
    /// before saving.
    /// </summary>
    public class save_sheet_request: base_request, IRequest
    {
        /// <summary>
        /// Raw SheetInfo JSON; it must be set before Execute is called.
        /// </summary>
        public string jsondata { get; set; }
        /// <summary>
        /// Every exit path returns serialized JSON, and each failure carries ErrKey "ErrKey1".
        /// Validation failures use ER_Param, a failed save uses ER_OperationFail, and an exception
        /// uses its message.
        /// </summary>
        public string Execute()
        {
            try
            {
                // Malformed JSON throws here and ends in the catch block, while a JSON null
                // literal yields null and is caught by the check below.
                SheetInfo st = Newtonsoft.Json.JsonConvert.DeserializeObject<SheetInfo>(jsondata);
                if (st == null)
                {
                    var res = new TigerResult<string>(false, Globals.Enum.ResultCode.ER_Param) { ErrKey = "ErrKey1" };
                    return Newtonsoft.Json.JsonConvert.SerializeObject(res);
                }
                // All flags start false, so a sheet type that falls to the default case skips
                // every header check and only the Details checks apply.
                bool check_supcust = false;
                bool check_input = false;
                bool check_branch = false;
                bool check_d_branch = false;
                bool check_work_date = false;
                bool check_valid_date = false;
                var sheetType = st.sheet_type;
                switch (sheetType)
                {
                    // IO needs both branch_no and d_branch_no plus work_date, but neither
                    // supcust_no nor valid_date.
                    case SheetType.IO:
                        check_branch = true;
                        check_d_branch = true;
                        check_work_date = true;
                        break;
                    // PO, PI and RO need supcust_no, branch_no, work_date and valid_date.
                    case SheetType.PO:
                    case SheetType.PI:
                    case SheetType.RO:
                        check_supcust = true;
                        check_branch = true;
                        check_work_date = true;
                        check_valid_date = true;
                        break;
                    case SheetType.SO:
                    case SheetType.SS:
                    case SheetType.GO:
                    case SheetType.RI:
                        check_input = true;
                        check_branch = true;
                        check_work_date = true;
                        check_valid_date = true;
                        break;
                    // AP needs only branch_no and work_date.
                    case SheetType.AP:
                        check_branch = true;
                        check_work_date = true;
                        break;
                    default:
                        break;
                }
                // Checks run in this fixed order and return on the first failure. Each returns the
                // identical ER_Param result, so the caller cannot tell which field was missing.
                if (check_supcust && string.IsNullOrEmpty(st.supcust_no)) {
                    var res = new TigerResult<string>(false, Globals.Enum.ResultCode.ER_Param) { ErrKey = "ErrKey1" };
                    return Newtonsoft.Json.JsonConvert.SerializeObject(res);
                }
                if (check_branch && string.IsNullOrEmpty(st.branch_no)) {
                    var res = new TigerResult<string>(false, Globals.Enum.ResultCode.ER_Param) { ErrKey = "ErrKey1" };
                    return Newtonsoft.Json.JsonConvert.SerializeObject(res);
                }
                if (check_work_date && string.IsNullOrEmpty(st.work_date))
                {
                    var res = new TigerResult<string>(false, Globals.Enum.ResultCode.ER_Param) { ErrKey = "ErrKey1" };
                    return Newtonsoft.Json.JsonConvert.SerializeObject(res);
                }
                if (check_valid_date && string.IsNullOrEmpty(st.valid_date))
                {
                    var res = new TigerResult<string>(false, Globals.Enum.ResultCode.ER_Param) { ErrKey = "ErrKey1" };
                    return Newtonsoft.Json.JsonConvert.SerializeObject(res);
                }
                if (check_d_branch && string.IsNullOrEmpty(st.d_branch_no))
                {
                    var res = new TigerResult<string>(false, Globals.Enum.ResultCode.ER_Param) { ErrKey = "ErrKey1" };
                    return Newtonsoft.Json.JsonConvert.SerializeObject(res);
                }
                if (check_input && string.IsNullOrEmpty(st.supcust_no))
                {
                    var res = new TigerResult<string>(false, Globals.Enum.ResultCode.ER_Param) { ErrKey = "ErrKey1" };
                    return Newtonsoft.Json.JsonConvert.SerializeObject(res);
                }
                // Without this test, calling Count() on a null Details would throw and surface as
                // the exception message instead of ER_Param.
                if (st.Details == null) {
                    var res = new TigerResult<string>(false, Globals.Enum.ResultCode.ER_Param) { ErrKey = "ErrKey1" };
                    return Newtonsoft.Json.JsonConvert.SerializeObject(res);
                }
                // A sheet with no detail lines is rejected before anything is saved.
                if (st.Details.Count() == 0)
                {
                    var res = new TigerResult<string>(false, Globals.Enum.ResultCode.ER_Param) { ErrKey = "ErrKey1" };
                    return Newtonsoft.Json.JsonConvert.SerializeObject(res);
                }
                // The branch comes from the sheet itself, while the operator and session values
                // come from this request.
                import_data_request request = new import_data_request();
                request.branch_no = st.branch_no;
                request.oper_id = oper_id;
                request.serial_no = serial_no;
                request.uuid = uuid;

                var sf = request.Save(st);
                // A null or empty return from Save is the only signal of failure here; no
                // exception or other status is inspected.
                if (string.IsNullOrEmpty(sf))
                {
                    var resd = new Globals.Result.TigerResult<string>(false, Globals.Enum.ResultCode.ER_OperationFail) { ErrKey = "ErrKey1" };
                    return JsonConvert.SerializeObject(resd);
                }
                else
                {
                    // The returned string is passed both as the result's second constructor
                    // argument and as Data.
                    var resd = new Globals.Result.TigerResult<string>(true, sf) { Data = sf };
                    return JsonConvert.SerializeObject(resd);
                }

            }
            catch (System.Exception ex)
            {
                // Any exception thrown during deserialization, validation or Save is reported
                // through its message text.
                Globals.Result.TigerResult<string> res = new Globals.Result.TigerResult<string>(false, ex.Message);
                res.ErrKey = "ErrKey1";
                return Newtonsoft.Json.JsonConvert.SerializeObject(res);
            }
        }

        public string RequestName()
        {
            // Fixed identifier this request exposes through IRequest.
            return "save_sheet";
        }
    }
}
