/*
 * Saves a check-in with its address, coordinates, remark and operator id through the sp_CheckIn
 * stored procedure. Execute returns the procedure's scalar as a long, wrapped in TigerResult and
 * serialized to JSON. SaveImg attaches image bytes to a check-in id through sp_UP_Checkin_Image.
 * Both build their parameters with CreateDbParameter and throw an exception on a failed result
 * instead of returning it. Save uses dbHelper as it stands, while SaveImg calls SetDbHelper first.
 */
using Globals.Result;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Utility;

namespace ObmeNia.Service.Request
{
    public class user_clock_request:base_request, IRequest 
    {
        public String address { get; set; }
        public String longitude { get; set; }
        public String latitude { get; set; }
        public String remark { get; set; }
        public String Execute()
        {
            // An exception from Save propagates out of Execute rather than becoming a JSON error.
            return Newtonsoft.Json.JsonConvert.SerializeObject(new TigerResult<long>(Save()));
        }
        private long Save()
        {
            String sql=@"["+ TradeLog .Default.DataBaseName +@"].dbo.sp_CheckIn";
            List<System.Data.SqlClient.SqlParameter> parms = new List<SqlParameter>();
            // checkin_time and create_time each read local DateTime.Now separately, so the two
            // values can differ slightly.
            parms.Add(Utility.Utility.CreateDbParameter("@checkin_time", DateTime.Now));
            parms.Add(Utility.Utility.CreateDbParameter("@address", address));
            parms.Add(Utility.Utility.CreateDbParameter( "@longitude",longitude));
            parms.Add(Utility.Utility.CreateDbParameter( "@latitude",latitude));
            parms.Add(Utility.Utility.CreateDbParameter("@remark", remark));
            parms.Add(Utility.Utility.CreateDbParameter("@create_time", DateTime.Now));
            parms.Add(Utility.Utility.CreateDbParameter("@mem_Id",oper_id));
            TigerResult<Object> r = DataService.ExecuteScalar(dbHelper, sql, parms.ToArray());
            // The message joins ErrKey and ErrMessage with a colon, e.g. "E1:timeout".
            if (!r.Result)
                throw new Exception(r.ErrKey+":"+r.ErrMessage);
            // Convert.ToInt64 gives 0 for a null scalar and throws for DBNull. A decimal 42.0
            // becomes 42.
            return  Convert.ToInt64( r.Data);
        }
        public bool SaveImg(String id,byte[] img)
        {
            SetDbHelper();
            String sql = @"[" + TradeLog.Default.DataBaseName + @"].dbo.sp_UP_Checkin_Image";
            List<System.Data.SqlClient.SqlParameter> parms = new List<SqlParameter>();
            parms.Add(Utility.Utility.CreateDbParameter("@id",id));
            parms.Add(Utility.Utility.CreateDbParameter("@image", img));
            TigerResult<Int32> r = DataService.ExecuteNonQuery(dbHelper ,sql, parms.ToArray());
            if (!r.Result)
                throw new Exception(r.ErrKey + ":" + r.ErrMessage);
            // This line is reached only when r.Result is true, so the method returns true or
            // throws.
            return r.Result;
        }
        public String RequestName()
        {
            return @"user_clock";
        }
    }
}
