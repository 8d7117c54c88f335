/*
 * Handles a device sign-in or registration request and returns a JSON-serialized TigerResult. When
 * direction is "0" (the default when it is empty), it checks the loaded Connection.ocss entries
 * and the Retailer row for serial_no. It stops early with the error key init_none, none,
 * order_over or expired, and otherwise returns per-edition info with expiry warnings. Any other
 * direction writes uuid to the Retailer row for serial_no and returns "ok".
 */
using Globals.Result;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Models;
using ObmeNia.Service.Utility;
using Ixdenex.DataAccessEx;
using Tiger.Utility;

namespace ObmeNia.Service.Request
{
    public class sign_register_request : base_request, IRequest
    {

        public override bool VerifySession
        {
            get
            {
                return false;
            }
        }

        public override bool VerifyDatabase
        {
            get
            {
                return false;
            }
        }

        public string model { get; set; }

        /// <summary>
        /// Selects the branch: null, empty or "0" runs verification, and any other value runs
        /// registration.
        /// </summary>
        public string direction { get; set; }

        public string Execute()
        {
            // Defaulting here turns a missing value into "0", so the equality check below picks
            // verification.
            if (string.IsNullOrEmpty(direction))
            {
                direction = "0";
            }

            if (direction == "0")//验证设备是否注册  
            {
                // Besides reporting init_none, this guard keeps the Max calls below off an empty
                // sequence, which would throw.
                if (Connection.ocss == null || Connection.ocss.Count == 0)
                {
                    TigerResult<string> result1 = new TigerResult<string>(false, "init_none");
                    result1.ErrKey = "init_none";
                    return JsonConvert.SerializeObject(result1);
                }

                var vEntity = new VerifysignEntity();
                // The entity carries the current time as a string encrypted by EncryptDES, not as
                // a plain date.
                vEntity.LastUpdateDateTime = Utility.MD5Helper.EncryptDES(DateTime.Now.ToString(), "DES_KEY_PLACEHOLDER");

                var simpleInfo = Connection.ocss.Select(x => new { Version = x.version, Points = x.points, ValidateDateTime = x.valid_date }).ToList();

                // When every entry has 0 points the largest value is 0, so the request returns
                // "none".
                if (simpleInfo.Max(x => x.Points) == 0)
                {
                    TigerResult<string> result1 = new TigerResult<string>(false, "none");
                    result1.ErrKey = "none";
                    return JsonConvert.SerializeObject(result1);
                }

                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(Utility.Utility.CreateDbParameter("@serial_no", serial_no));

                var source = Utility.ConnectionSetting.OnlineSourceDB;

                string sql = "select points,valid_date,version,serial_no,uuid from Retailer where serial_no=@serial_no";

                var row = DataService.ExecuteDataSet(source, sql, parameters.ToArray());

                // On query failure the data layer's own message and key are passed through
                // unchanged.
                if (!row.Result)
                {
                    TigerResult<VerifysignEntity> result1 = new TigerResult<VerifysignEntity>(false, row.ErrMessage);
                    result1.ErrKey = row.ErrKey;
                    return JsonConvert.SerializeObject(result1);
                }

                // Reads points from the first returned row, and the cast needs the column to hold
                // an int.
                int point = (int)row.Data.Tables[0].Rows[0]["points"];

                var ocsInfos = simpleInfo.Select(x => new Models.OcsInfo()
                {
                    Version = x.Version,
                    Points = x.Points,
                    ValidateDateTime = x.ValidateDateTime.ToString("yyyy-MM-dd"),
                }).ToList();

                // Example: entries with 100 and 50 points sum to 150, so a retailer points value
                // of 150 or more yields order_over.
                if (point >= ocsInfos.Sum(x => x.Points))
                {
                    TigerResult<VerifysignEntity> result1 = new TigerResult<VerifysignEntity>(false, "order_over");
                    result1.ErrKey = "order_over";
                    return JsonConvert.SerializeObject(result1);
                }

                var msg = string.Empty;

                // Uses the latest valid_date across all entries, so the software counts as expired
                // only once every entry has lapsed.
                if (simpleInfo.Max(x => x.ValidateDateTime) <= DateTime.Now)
                {
                    msg = msg + string.Format("软件已到期");

                    TigerResult<VerifysignEntity> result1 = new TigerResult<VerifysignEntity>(false, msg);
                    result1.ErrKey = "expired";
                    return JsonConvert.SerializeObject(result1);
                }

                var dayOffOneMonth = DateTime.Now.AddMonths(1);

                // Keeps entries that expire within the next month but have not lapsed yet, and
                // each one adds a warning line.
                var valids = simpleInfo.Where(t => t.ValidateDateTime < dayOffOneMonth && t.ValidateDateTime >= DateTime.Now).ToList();

                if (valids.Count > 0)
                {
                    valids.ForEach(t =>
                    {
                        // Convert.ToInt32 rounds the fractional day count to the nearest whole
                        // number, so 9.6 days is reported as 10.
                        int days = Convert.ToInt32((t.ValidateDateTime - DateTime.Now).TotalDays);

                        msg = msg + string.Format("软件{0}还有{1}天到期", Connection.GetEditionName(t.Version), days) + Environment.NewLine;
                    });
                }

                vEntity.OcsInfos = ocsInfos;

                var result = new TigerResult<VerifysignEntity>(vEntity);

                // On success ErrKey is "0" and ErrMessage carries the collected warnings, or stays
                // empty when there are none.
                result.ErrKey = "0";
                result.ErrMessage = msg;

                return JsonConvert.SerializeObject(result);
            }
            else//新设备注册
            {
                // Registration binds the given uuid to the retailer row matching serial_no.
                string sql = "update Retailer set uuid=@uuid where serial_no=@serial_no";

                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(Utility.Utility.CreateDbParameter("@serial_no", serial_no));
                parameters.Add(Utility.Utility.CreateDbParameter("@uuid", uuid));

                Utility.ConnectionSetting.OnlineSourceDB.ExecuteNonQuery(sql, parameters.ToArray());

                // Returns "ok" with an empty entity once the update call returns.
                TigerResult<VerifysignEntity> result = new TigerResult<VerifysignEntity>(new VerifysignEntity());
                result.ErrKey = "ok";
                return JsonConvert.SerializeObject(result);
            }
        }

        public string RequestName()
        {
            return "sign_register_request";
        }
    }
}
