/*
 * Runs a system command chosen by the type string, and returns a TigerResult serialized as JSON on
 * every path. The only known type, "app:insert:device:info", inserts the data value as a device id
 * into user_device with device type '1'. Failures carry an ErrKey: "ParamsError" when type or data
 * is empty, "Undefined" for any other type, or the key passed back from the database call.
 */
using System;
using Newtonsoft.Json;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Utility;
using System.Data;
using Globals.Result;
namespace ObmeNia.Service.Request
{
    public class system_centrer_request : base_request, IRequest
    {
        public string type { get; set; }
        public string data { get; set; }
        public string Execute()
        {
            string sql = "";
            if (!string.IsNullOrEmpty(type))
            {
                if (type == "app:insert:device:info")
                {
                    if (string.IsNullOrEmpty(data))
                    {
                        TigerResult<string> result_empty = new TigerResult<string>(false, "设备编号不能为空！");
                        result_empty.ErrKey = "ParamsError";
                        return JsonConvert.SerializeObject(result_empty);
                    }
                    // Single quotes in the device id are doubled, so the value stays inside its
                    // quoted literal.
                    sql = string.Format("insert into [dbo].[user_device]([dev_type],[dev_id]) values('1','{0}')", data.Replace("'", "''"));
                    var data1 = DataService.GetDataForSql<DataTable>(dbHelper, sql);
                    if (data1.Result)
                    {
                        // Success means no rows came back or the first cell is "0"; any other
                        // first cell is returned as the error message.
                        if (data1.Data.Rows.Count == 0 || data1.Data.Rows[0][0].ToString() == "0")
                        {
                            return JsonConvert.SerializeObject(new TigerResult<string>(""));
                        }
                        else
                        {
                            return JsonConvert.SerializeObject(new TigerResult<string>(false, data1.Data.Rows[0][0].ToString()));
                        }
                    }
                    else
                    {

                        // A failed database call passes its message and key through unchanged.
                        TigerResult<string> result_error = new TigerResult<string>(false, data1.ErrMessage);
                        result_error.ErrKey = data1.ErrKey;
                        return JsonConvert.SerializeObject(result_error);
                    }
                }
                else
                {
                    TigerResult<string> result_error = new TigerResult<string>(false, "参数类型未定义！");
                    result_error.ErrKey = "Undefined";
                    return JsonConvert.SerializeObject(result_error);
                }


            }
            else
            {


                TigerResult<string> result_error = new TigerResult<string>(false, "参数不齐！");
                result_error.ErrKey = "ParamsError";
                return JsonConvert.SerializeObject(result_error);

            }
        }
        /// <summary>
        /// Returns a fixed display name for this request.
        /// </summary>
        public string RequestName()
        {
            return "相关服务";
        }
    }

}
