/*
 * Clears the logs and the "DATA" and "GUID" cached entries for the request's serial_no, and
 * returns a JSON result with a confirmation message.
 */
using System;
using System.Web;
using Newtonsoft.Json;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Utility;

namespace ObmeNia.Service.Request
{
    public class sys_clear_cache_request : base_request, IRequest
    {
        /// <summary>
        /// 清除缓存
        /// </summary>
        /// <returns></returns>
        public string Execute()
        {
            Globals.Result.TigerResult<string> tigerResult = new Globals.Result.TigerResult<string>("清除缓存成功");
            try
            {
                // The three clears run in order, so an exception in one skips those after it.
                Tool.Logs.Clear(serial_no);
                Utility.Utility.ClearData(serial_no, "DATA");
                Utility.Utility.ClearData(serial_no, "GUID");
            }
            catch (Exception ex)
            {
                // The exception message replaces the confirmation text, built with the same
                // one-argument constructor as the success result.
                tigerResult = new Globals.Result.TigerResult<string>(ex.Message);
            }
            return JsonConvert.SerializeObject(tigerResult);
        }

        public string RequestName()
        {
            return "sys_clear_cache";
        }

    }
}
