/*
 * Builds an allotment plan by calling a stored procedure over a fixed window ending in the current
 * month, then turns the procedure's outcome into a JSON string for the caller. Execute fills
 * start_date and end_date itself through getTimeInterval, so any values set on those properties
 * beforehand are replaced. The reload flag chooses between two procedures, and branch_no and
 * oper_id go along as parameters. Success with result tables, success with none, a failed call and
 * a thrown exception each produce a differently shaped reply.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Utility;
using ObmeNia.Service.Tool;
using Globals.Result;
using Newtonsoft.Json;

namespace ObmeNia.Service.Request
{
    public class ta_allot_plan_create_request : base_request, IRequest
    {
        #region public variable declaration 
        #region 开始时间
        /// <summary>
        /// Holds the window start as yyyyMMdd text; it is overwritten on each Execute.
        /// </summary>
        private string _start_date;
        public string start_date
        {
            get 
            {
                return _start_date; 
            }
            set 
            {
                _start_date = value; 
            }
        }
        #endregion

        #region 结束时间
        private string _end_date;
        public string end_date
        {
            get 
            {
                return _end_date; 
            }
            set 
            {
                _end_date = value; 
            }
        }
        #endregion

        #region 机构
        private string _branch_no;
        public string branch_no
        {
            get
            {
                return _branch_no;
            }
            set
            {
                _branch_no = value;
            }
        }
        #endregion

        #region 是否强制
        /// <summary>
        /// Text flag: "0" selects the recreate procedure, "1" only changes the empty-result
        /// message, and any other value runs the plain create procedure.
        /// </summary>
        private string _reload;
        public string reload
        {
            get
            {
                return _reload;
            }
            set
            {
                _reload = value;
            }
        }
        #endregion
        #endregion

        public ta_allot_plan_create_request()
        {
        }
        public string Execute()
        {
            string sqlProcedure;
            TigerResult<DataSet> result;
            string apiResult = "";

            // Must run before the parameters are built, since it supplies both date values sent to
            // the procedure.
            getTimeInterval();

            sqlProcedure = "ta_allot_plan_create";
            // Only exactly "0" switches procedures; null, empty or "1" keep ta_allot_plan_create.
            if (!String.IsNullOrEmpty(reload) && reload == "0")
            {
                sqlProcedure = "ta_allot_plan_recreate";
            }

            try
            {
                List<DbParameter> list = new List<DbParameter>();

                // The start date is sent under the name @beginTime while the end date keeps
                // @end_date, so these names must match the procedure's declared parameters.
                list.Add(Utility.Utility.CreateDbParameter("@beginTime", start_date));
                list.Add(Utility.Utility.CreateDbParameter("@end_date", end_date));
                list.Add(Utility.Utility.CreateDbParameter("@branch_no", branch_no));
                list.Add(Utility.Utility.CreateDbParameter("@oper_id", oper_id));

                result = DataService.ExecuteProcedureDataSet(dbHelper, sqlProcedure, list.ToArray());
                if (result.Result)
                {
                    // Any returned table counts as success: the reply carries Tag true and a fixed
                    // text message rather than the table data.
                    if (result.Data.Tables.Count != 0)
                    {
                        TigerResult<string> finalResult = new TigerResult<string>("请选择机构");
                        finalResult.Tag = true;
                        apiResult = JsonConvert.SerializeObject(finalResult);
                    }
                    else
                    {
                        TigerResult<string> t = new TigerResult<string>();
                        t.Tag = false;
                        // Tag false marks the empty result; the message differs only by whether
                        // reload is "1".
                        if (reload == "1")
                        {
                            t.Data = "强制分配时，无符合条件的数据";
                        }
                        else
                        {
                            t.Data = "无符合条件的数据";
                        }
                        apiResult = JsonConvert.SerializeObject(t);
                    }
                }
                else
                {
                    // A failed call is passed through as the serialized procedure result.
                    apiResult = JsonConvert.SerializeObject(result);
                }
            }
            catch (Exception e)
            {
                Logs.Error("ta_allot_plan_create_request", e.Message);
                // Builds the failure reply by hand using the same Result and Data member names.
                apiResult = "{\"Result\":false,\"Data\":\"" + e.Message + "\"}";
            }
            return apiResult;
        }

        #region 设置分配时间区间
        /// <summary>
        /// Start is the first day of the current month three years back, and end is the current
        /// month with day 31. For a month in year Y, the window runs from that month's "01" in Y-3
        /// through its "31" in Y. Day 31 is written even for shorter months, so the procedure
        /// receives formatted text rather than a checked date.
        /// </summary>
        private void getTimeInterval() 
        {
            DateTime t = DateTime.Now;
            t = t.AddYears(-3);
            this.start_date = t.ToString("yyyyMM") + "01";
            t = DateTime.Now;
            this.end_date = t.ToString("yyyyMM") + "31";
        }
        #endregion

        public string RequestName()
        {
            return "ta_allot_plan_create_request";
        }
    }
}
