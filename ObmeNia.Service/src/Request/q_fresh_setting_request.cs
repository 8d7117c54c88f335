/*
 * Reads the fresh-item settings table in posPluSeqno order and folds its rows into a single
 * PosPluFreshInfo, choosing which field to fill from each row's type code. The result is returned
 * as JSON inside a TigerResult. It counts as successful only when a "c1" row supplied a non-empty
 * number. A missing "c1" value or any exception gives Result = false.
 */
using Globals.Result;
using Newtonsoft.Json;
using System;
using ObmeNia.Service.Tool;
using ObmeNia.Service.Utility;
using Ixdenex.DataAccessEx;

namespace ObmeNia.Service.Request
{
    public class q_fresh_setting_request : base_request, InterFace.IRequest
    {
        public string Execute()
        { 
            try
            {
                PosPluFreshInfo result = new PosPluFreshInfo();
                TigerResult<System.Data.DataTable> sqlResult = DataService.GetDataForSql<System.Data.DataTable>(dbHelper,
                    @"SELECT posPluFreshType,posPluFreshNO,posPluFreshAMT FROM PosPluFresh order by posPluSeqno;");
                if (sqlResult.Result)
                {
                    // Type codes are compared in lower case, and unknown codes are ignored. When a
                    // code appears in more than one row, the later row in posPluSeqno order wins,
                    // because each assignment overwrites the one before.
                    foreach (System.Data.DataRow row in sqlResult.Data.Rows)
                    {
                        var type = row["posPluFreshType"].ToString().ToLower();
                        if (type == "c1")
                        {
                            result.PosPluFreshNO = row["posPluFreshNO"].ToString().Trim();
                        }
                        else if (type == "c1_amt")
                        {
                            // The amount is read from the posPluFreshNO column of the "c1_amt"
                            // row. int.Parse throws on empty or non-numeric text, which sends
                            // control to the catch and fails the whole request.
                            result.PosPluFreshAMT = int.Parse(row["posPluFreshNO"].ToString().Trim());
                        }
                        else if (type == "c2")
                        { 
                            result.PosPluFreshType = row["posPluFreshNO"].ToString().Trim();
                        }
                        else if (type == "c3")
                        {
                            result.PosPluFreshType18 = row["posPluFreshNO"].ToString().Trim();
                        }

                    }
                }

                // The "c1" value is the only setting this check requires. Any error message from
                // sqlResult is not passed on, so the caller sees only this fixed message.
                if (string.IsNullOrEmpty(result.PosPluFreshNO))
                {
                    var result2 = new TigerResult<PosPluFreshInfo>();
                    result2.Result = false;
                    result2.ErrMessage = "?????????????????";
                    return JsonConvert.SerializeObject(result2);
                }
                else
                {
                    var result2 = new TigerResult<PosPluFreshInfo>()
                    {
                        Data = result
                    };
                    result2.Result = true;
                    return JsonConvert.SerializeObject(result2);
                }
            }
            catch (Exception ex)
            {
                var result2 = new TigerResult<PosPluFreshInfo>();
                result2.Result = false;
                // The full exception text, including the stack trace, is returned to the caller as
                // the error message.
                result2.ErrMessage = ex.ToString();
                return JsonConvert.SerializeObject(result2);
            }

        }

        public string RequestName()
        {
            return "?????????";
        }
    }
}
