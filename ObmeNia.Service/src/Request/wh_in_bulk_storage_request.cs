/*
 * Validates a JSON-posted sheet and hands it to import_data_request for saving as a PPI sheet. The
 * jsondata text is deserialized into SheetInfo, and its Details must be a non-empty array in which
 * every entry has a price and a real_qty. Only then are the sheet type and the caller's branch,
 * operator, serial and uuid set, and the sheet is passed to Save. Every failure, including thrown
 * exceptions, comes back as a serialized TigerResult with success false and ErrKey "101"; success
 * wraps the string Save returned.
 */
using System;
using System.Linq;
using Tiger.Utility;
using Globals;
using Ixdenex.DataAccessEx;
using System.Data.SqlClient;
using ObmeNia.Service.Utility;
using Globals.Result;
using ObmeNia.Service.Tool;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ObmeNia.Service;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Models;
using ObmeNia.Service.Request;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 综合入库表
    /// </summary>
    public class wh_in_bulk_storage_request : base_request, IRequest
    {
        public string branch_no { get; set; }
        public string jsondata { get; set; }
        public string Execute()
        {
            string result = string.Empty;
            string errmsg = string.Empty;

            SheetDetail[] rea;
            try
            {
                SheetInfo obj = JsonConvert.DeserializeObject<SheetInfo>(jsondata);
                if (obj != null)
                {
                    if (obj.Details == null)
                    {
                        TigerResult<string> _resultError = new TigerResult<string>(false, "集合信息不能为空！");
                        _resultError.ErrKey = "101";
                        return errmsg = JsonConvert.SerializeObject(_resultError);
                    }
                    else
                    {
                        // This is an explicit cast, so if Details does not hold a SheetDetail
                        // array at run time it throws, and the catch block reports that.
                        rea = (SheetDetail[])obj.Details;
                        // An empty array is rejected with the same message as a missing one.
                        if (rea.Count() == 0)
                        {
                            TigerResult<string> _resultError = new TigerResult<string>(false, "集合信息不能为空！");
                            _resultError.ErrKey = "101";
                            return errmsg = JsonConvert.SerializeObject(_resultError);
                        }
                        else
                        {
                            // Checks stop at the first bad detail, and price is tested before
                            // quantity, so a detail lacking both reports only the price; values
                            // are checked only for null or empty, not for being numeric.
                            for (int i = 0; i < rea.Length; i++)
                            {
                                SheetDetail model = rea[i];
                                if (string.IsNullOrEmpty(model.price))
                                {
                                    TigerResult<string> _resultError = new TigerResult<string>(false, string.Format("实物商品号{0}上传单价不能为空！", model.item_subno));
                                    _resultError.ErrKey = "101";
                                    return errmsg = JsonConvert.SerializeObject(_resultError);
                                }
                                else
                                {
                                    if (string.IsNullOrEmpty(model.real_qty))
                                    {
                                        TigerResult<string> _resultError = new TigerResult<string>(false, string.Format("实物商品号{0}上传数量不能为空！", model.item_subno));
                                        _resultError.ErrKey = "101";
                                        return errmsg = JsonConvert.SerializeObject(_resultError);
                                    }
                                }
                            }
                        }
                    }
                    // Set after validation so it overrides any sheet_type that came in the JSON.
                    obj.sheet_type = SheetType.PPI;
                    import_data_request request=new import_data_request();

                    request.branch_no = (string)branch_no;//网店编码
                    // oper_id, serial_no and uuid are not declared in this class and come from
                    // base_request.
                    request.oper_id = (string)oper_id;//操作员id
                    request.serial_no = (string)serial_no;//操作员流水
                    request.uuid = (string)uuid;
                    errmsg = request.Save(obj);//保存
                    // Save's returned string is the outcome signal: empty means failure, and
                    // anything else is returned as the success message.
                    if (string.IsNullOrEmpty(errmsg))
                    {
                        TigerResult<string> _resultError = new TigerResult<string>(false, "导入" + errmsg + "信息时异常！");
                        _resultError.ErrKey = "101";
                        return errmsg = JsonConvert.SerializeObject(_resultError);
                    }
                    else
                    {
                        TigerResult<string> _resultSuccess = new TigerResult<string>(true, errmsg);
                        return result = JsonConvert.SerializeObject(_resultSuccess);
                    }
                }
                else
                {
                    // Reached when jsondata deserializes to null, e.g. the JSON literal null.
                    TigerResult<string> _resultError = new TigerResult<string>(false, "传输表头数据为空！");
                    _resultError.ErrKey = "101";
                    return result = JsonConvert.SerializeObject(_resultError);
                }
            }
            catch (Exception ex)
            {
                // Malformed JSON and failures inside Save also end up here, with the exception
                // message as the error text.
                TigerResult<string> _resultError = new TigerResult<string>(false, ex.Message);
                _resultError.ErrKey = "101";
                return result = JsonConvert.SerializeObject(_resultError);
            }
        }

        public string RequestName()
        {
            return "request_wh_in_bulk_storage_request";
        }
    }
}
