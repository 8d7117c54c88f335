/*
 * Finds the Trans rows whose Md5Info equals the inherited serial_no and whose historyId equals
 * targetUuid. It then records point use through UpdatePointUse once per row, using that row's
 * SerialNumber and Points. A query failure is returned as JSON without any update. Otherwise the
 * answer is a TigerResult<Int32> built from 1. Session verification is switched off for this
 * request.
 */
using System;
using ObmeNia.Service.Utility;
using ObmeNia.Service.InterFace;
using Globals.Result;
using System.Data;
using System.Data.SqlClient;

namespace ObmeNia.Service.Request
{
    public class user_cancellation_request:base_request,IRequest
    {
        public String targetUuid { get; set; }
        public String targetModel { get; set; }
        public override bool VerifySession
        {
            get
            {
                return false;
            }
        }
        public String Execute()
        {
            String strSql = @"select SerialNumber ,Points from [" + TradeLog .Default.DataBaseName + @"].dbo.Trans where  Md5Info='{0}' and historyId='{1}' ";
            strSql = String.Format(strSql, EscapeSql(serial_no), EscapeSql(targetUuid));
            TigerResult<System.Data.DataTable> ret = DataService.GetDataForSql<DataTable>(ConnectionSetting.OnlineSourceDB, strSql);
            // On a failed query, the failed result itself is serialized, and no point update runs.
            if (!ret.Result)
            {
                return Newtonsoft.Json.JsonConvert.SerializeObject(ret);
            }
            // With no matching rows, UpdatePointUse still runs once, with an empty serial and 0
            // points.
            if (ret.Data.Rows.Count == 0)
            {
                Utility.Utility.UpdatePointUse(serial_no,String.Empty ,0);
                return Newtonsoft.Json.JsonConvert.SerializeObject(new TigerResult<Int32>(1));
            }
            foreach (System.Data.DataRow dr in ret.Data.Rows)
            {
                var npsn = (String)dr[@"SerialNumber"];
                // These casts throw InvalidCastException if a column holds DBNull or a type other
                // than string and Int32.
                var npPints = (Int32)dr[@"Points"];
                // Two rows (A,5) and (B,3) give the calls (serial_no,A,5) and then
                // (serial_no,B,3).
                Utility.Utility.UpdatePointUse(serial_no,npsn, npPints);
            }
            return Newtonsoft.Json.JsonConvert.SerializeObject(new TigerResult<Int32>(1));
        }
        /// <summary>
        /// A null value stays null, and String.Format renders null as empty, so a missing field
        /// matches ''.
        /// </summary>
        private static String EscapeSql(String value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        public String RequestName()
        {
            return @"user_cancellation";
        }
    }
}
