/*
 * Loads the machinery rows for the request's serial_no and attaches them to the first cached ocs
 * connection entry, which is then returned as JSON. Session checking is turned off for this
 * request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Newtonsoft.Json;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Models;
using ObmeNia.Service.Utility;
using ObmeNia.Service.Resource;

namespace ObmeNia.Service.Request
{
    public class q_osc_machinery_request : base_request, IRequest
    {
        /// <summary>
        /// Overriding this to false lets the request run without a verified session.
        /// </summary>
        public override bool VerifySession => false;

        /// <summary>
        /// 获取连接信息
        /// </summary>
        /// <returns></returns>
        public string Execute()
        {
            string sql = null;
            Globals.Result.TigerResult<List<machinery>> result = null;
            // With no cached ocs entry there is nothing to attach the rows to, so a not-found
            // result is returned.
            if (Connection.ocss.Count == 0)
            {
                var notFound = new Globals.Result.TigerResult<string>(false, "没有找到该机器信息");
                notFound.ErrKey = Message.RecordNotFound;
                return JsonConvert.SerializeObject(notFound);
            }

            // Single quotes are doubled because serial_no is formatted straight into the SQL text;
            // null becomes an empty string.
            sql = string.Format("select * from machinery where serial_no='{0}'", (serial_no ?? "").Replace("'", "''"));
            result = DataService.GetDataForSql<List<machinery>>(ConnectionSetting.OnlineSourceDB, sql);

            if (result.Result)
            {
                // Only a successful query replaces the cached list; a failed one leaves the
                // earlier machinerys in place, and these are still returned.
                Connection.ocss[0].machinerys = result.Data == null ? new machinery[0] : result.Data.ToArray();
            }

            return JsonConvert.SerializeObject(new Globals.Result.TigerResult<Models.ocs>(Connection.ocss[0]));
        }

        public string RequestName()
        {
            return "q_osc_machinery";
        }

    }
}
