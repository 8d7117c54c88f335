/*
 * Queries card records and returns each result as a JSON-serialized W82NewRetMsg.
 * GetSaveCardReplaceLog20150410 reads the configured product type from the global middleware
 * settings and sends the request to one of two replace-log queries. Each query method opens a
 * connection from the global DB helper and loads base SQL text by key through
 * XMLHelper.GetSqlText. It appends extra conditions bound through AddSqlParameter, maps reader
 * rows by column position into model lists, and puts the serialized list into RetValue. Exceptions
 * are logged and returned as State=false messages instead of being thrown.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Ixdenex.MiddleWare.Models;
using Tiger.NewHandler;
using Ixdenex.TOBPService.Client;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.Service.BLL
{
    public partial class SaveCardHelper
    {
        /// <summary>
        /// Returns the envelope with RetValue holding a JSON array of W82SaveCardAddMoneyFlow.
        /// Every filter is optional, so with no card and no dates the loaded SQL runs without added
        /// conditions.
        /// </summary>
        private static string GetVipAccountAddMoneyFlow(object cardID, object startDate, object endDate)
        {
            // Created outside the try so the catch block can fill in the same envelope.
            W82NewRetMsg msg = new W82NewRetMsg();
            try
            {
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    string exsql = XMLHelper.GetSqlText("1060604");
                    using (IDbCommand cmd = conn.CreateCommand())
                    {
                        if (CheckHelper.IsDBNullOrEmpty(cardID) == false)
                        {
                            // Each appended clause starts with "and", so it extends the conditions
                            // already in the loaded SQL text; the placeholder name must match the
                            // parameter added next.
                            exsql += @" and SAVERELDETAIL.card_id = @cardID";
                            AddSqlParameter(cmd, "@cardID", cardID);
                        }
                        // Date filters are inclusive at both ends. With only startDate given, the
                        // else-if below adds just pos_date >= @startDate.
                        if (CheckHelper.IsDBNullOrEmpty(startDate) == false && CheckHelper.IsDBNullOrEmpty(endDate) == false)
                        {
                            exsql += @" and SAVERELDETAIL.pos_date >= @startDate and SAVERELDETAIL.pos_date <= @endDate ";
                            AddSqlParameter(cmd, "@startDate", startDate);
                            AddSqlParameter(cmd, "@endDate", endDate);
                        }
                        else if (CheckHelper.IsDBNullOrEmpty(startDate) == false && CheckHelper.IsDBNullOrEmpty(endDate) == true)
                        {
                            exsql += @" and SAVERELDETAIL.pos_date >= @startDate ";
                            AddSqlParameter(cmd, "@startDate", startDate);
                        }
                        else if (CheckHelper.IsDBNullOrEmpty(endDate) == false)
                        {
                            // This branch runs when startDate is empty and only endDate is given;
                            // with neither date, no date filter is added.
                            exsql += @" and SAVERELDETAIL.pos_date <= @endDate ";
                            AddSqlParameter(cmd, "@endDate", endDate);
                        }
                        // CommandText is assigned only after every clause has been appended, so
                        // the parameters and the SQL text stay in step.
                        cmd.CommandText = exsql;
                        List<W82SaveCardAddMoneyFlow> lst = new List<W82SaveCardAddMoneyFlow>();
                        using (IDataReader sdr = cmd.ExecuteReader())
                        {
                            while (sdr.Read())
                            {
                                W82SaveCardAddMoneyFlow model = new W82SaveCardAddMoneyFlow();
                                // Columns are read by position, so the SELECT order in the loaded
                                // SQL must be: 0 card id, 1 name, 2 branch, 3 operation time, 4
                                // operator, 5 top-up amount, 6 old balance, 7 new balance. A NULL
                                // text column becomes "" and a NULL amount becomes 0.
                                model.card_id = (CheckHelper.IsDBNull(sdr[0])==false)?sdr[0].ToString():"";
                                model.card_name = (CheckHelper.IsDBNull(sdr[1]) == false) ? sdr[1].ToString() : "";
                                model.branch_no = (CheckHelper.IsDBNull(sdr[2]) == false) ? sdr[2].ToString() : "";
                                model.oper_id = (CheckHelper.IsDBNull(sdr[4]) == false) ? sdr[4].ToString() : "";
                                model.old_card_amt = (CheckHelper.IsDBNull(sdr[6]) == false) ? Convert.ToDecimal(sdr[6]) : 0m;
                                // Formats as 24-hour time with seconds, so 3:05:09 PM becomes
                                // "15:05:09" in the time part.
                                model.oper_date = (CheckHelper.IsDBNull(sdr[3]) == false) ? Convert.ToDateTime(sdr[3]).ToString("yyyy-MM-dd HH:mm:ss") : "";
                                model.topUp_money = (CheckHelper.IsDBNull(sdr[5]) == false) ? Convert.ToDecimal(sdr[5]) : 0m;
                                model.new_card_amt = (CheckHelper.IsDBNull(sdr[7]) == false) ? Convert.ToDecimal(sdr[7]) : 0m;
                                lst.Add(model);
                            }
                        }
                        msg.State = true;
                        // The list is serialized into RetValue and the envelope is serialized
                        // again, so callers must parse the JSON twice to get the rows.
                        msg.RetValue = JsonConvert.SerializeObject(lst);
                        return JsonConvert.SerializeObject(msg);
                    }
                }
            }
            catch (Exception ex)
            {

                // Logs the full exception text. The caller only sees State=false and the fixed
                // message, and RetValue is left unset.
                LogManager.Error(MethodBase.GetCurrentMethod().Name, "GetSaveCardReplaceLog执行异常," + ex.ToString());
                msg.State = false;
                msg.Message = "获取储值卡充值流水时发生异常!";
                return JsonConvert.SerializeObject(msg);
            }
        }

        /// <summary>
        /// Returns the replace-card log for the date range, chosen by product type. Types in the
        /// first group read through GetVipAccounReplaceLog, and the later groups use
        /// GetSaveCardReplaceLog. Both return the same envelope shape.
        /// </summary>
        public static String GetSaveCardReplaceLog20150410(String startDate, String endDate)
        {
            ProductType pdType = GlobalHelper._Global._MiddleWareArgs.ProductType;
            switch (pdType)
            {
                case ProductType.Leader:
                case ProductType.LeaderDoris:
                case ProductType.LeaderDorisGn:
                case ProductType.LeaderKangLv:
                case ProductType.LeaderDorisJh:
                case ProductType.LeaderOperation:
                case ProductType.LeaderDorisJhZkd:
                case ProductType.Heksy:
                case ProductType.HeksyRu:
                case ProductType.LeaderJlg:
                case ProductType.LeaderDjj:
                case ProductType.LeaderDjjcs:
                case ProductType.LeaderBaodan:
                case ProductType.LeaderJlgBaodan:
                case ProductType.LeaderKl:
                case ProductType.LeaderZd:
                    return GetVipAccounReplaceLog(startDate, endDate);
                case ProductType.Virtual:
                case ProductType.IxdenexV5:
                case ProductType.BackstageOperation:
                case ProductType.Service:
                case ProductType.ManagementDpcheck:
                case ProductType.System:
                case ProductType.LeaderManyDepot:
                case ProductType.HeksyMall:
                case ProductType.LedaerYh:
                case ProductType.LeaderCsth:
                    return GetSaveCardReplaceLog(startDate, endDate);
                // These two types take the same path as the group directly above.
                case ProductType.HeksyDz:
                case ProductType.HeksyDzFacePlus:
                    return GetSaveCardReplaceLog(startDate, endDate);
            }
            // Any product type not listed gets an empty string rather than a JSON envelope, so
            // callers must handle "" separately from State=false.
            return "";
        }

        /// <summary>
        /// Both dates are required. If either is missing, the method returns State=false with a
        /// message and executes no query.
        /// </summary>
        private static string GetSaveCardReplaceLog(Object startDate, Object endDate)
        {
            W82NewRetMsg msg = new W82NewRetMsg();
            try
            {
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    string exsql = XMLHelper.GetSqlText("1060606");
                    using (IDbCommand cmd = conn.CreateCommand())
                    {
                        if (CheckHelper.IsDBNullOrEmpty(startDate) == false && CheckHelper.IsDBNullOrEmpty(endDate) == false)
                        {
                            // Converting pos_date to VARCHAR(10) with style 120 and back to
                            // DATETIME drops the time part, so rows are compared by calendar day.
                            // A row at 18:30 on the end day still passes <= @endDate when endDate
                            // carries no time.
                            exsql += @" and CONVERT(DATETIME, convert(VARCHAR(10),pos_date,120) ) >= @startDate and CONVERT(DATETIME, convert(VARCHAR(10),pos_date,120) ) <= @endDate ";
                            AddSqlParameter(cmd, "@startDate", startDate);
                            AddSqlParameter(cmd, "@endDate", endDate);
                        }
                        else
                        {
                            // Returns from inside the using blocks, so the already opened
                            // connection and the command are still disposed.
                            msg.State = false;
                            msg.Message = "开始日期和结束日期没传完整";
                            return JsonConvert.SerializeObject(msg);
                        }
                        cmd.CommandText = exsql;
                        List<W82ReplaceCardLog> lst = new List<W82ReplaceCardLog>();
                        using (IDataReader sdr = cmd.ExecuteReader())
                        {
                            while (sdr.Read())
                            {
                                W82ReplaceCardLog model = new W82ReplaceCardLog();
                                // Reads columns 0, 16 and 13 by position, so the loaded SQL must
                                // keep them in those places.
                                model.new_card_ID = (CheckHelper.IsDBNull(sdr[0]) == false) ? sdr[0].ToString() : "";
                                // When column 16 is NULL, old_card_ID is left unassigned instead
                                // of being set to "" as the other fields are.
                                if (CheckHelper.IsDBNull(sdr[16]) == false)
                                { model.old_card_ID = (CheckHelper.IsDBNull(sdr[16]) == false) ? sdr[16].ToString() : "";}
                                model.oper_date = (CheckHelper.IsDBNull(sdr[13]) == false) ? Convert.ToDateTime(sdr[13]).ToString("yyyy-MM-dd HH:mm:ss") : "";
                                lst.Add(model);
                            }
                        }
                        msg.State = true;
                        msg.RetValue = JsonConvert.SerializeObject(lst);
                        return JsonConvert.SerializeObject(msg);
                    }
                }
            }
            catch (Exception ex)
            {

                LogManager.Error(MethodBase.GetCurrentMethod().Name, "GetSaveCardReplaceLog执行异常," + ex.ToString());
                msg.State = false;
                msg.Message = "获取储值卡换卡流水发生异常!";
                return JsonConvert.SerializeObject(msg);
            }
        }

        /// <summary>
        /// Has the same contract and date rule as GetSaveCardReplaceLog but loads different SQL
        /// text. Here the new card id is column 2, the old card id is column 3 and the operation
        /// time is column 0.
        /// </summary>
        private static string GetVipAccounReplaceLog(Object startDate, Object endDate)
        {
            W82NewRetMsg msg = new W82NewRetMsg();
            try
            {
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    string exsql = XMLHelper.GetSqlText("1060608");
                    using (IDbCommand cmd = conn.CreateCommand())
                    {
                        if (CheckHelper.IsDBNullOrEmpty(startDate) == false && CheckHelper.IsDBNullOrEmpty(endDate) == false)
                        {
                            // Uses the same day-level truncation as GetSaveCardReplaceLog, with
                            // the column qualified as REPLACE_HIS.pos_date.
                            exsql += @" and CONVERT(DATETIME, convert(VARCHAR(10),REPLACE_HIS.pos_date,120) ) >= @startDate and CONVERT(DATETIME, convert(VARCHAR(10),REPLACE_HIS.pos_date,120) ) <= @endDate ";
                            AddSqlParameter(cmd, "@startDate", startDate);
                            AddSqlParameter(cmd, "@endDate", endDate);
                        }
                        else
                        {
                            msg.State = false;
                            msg.Message = "开始日期和结束日期没传完整";
                            return JsonConvert.SerializeObject(msg);
                        }
                        cmd.CommandText = exsql;
                        List<W82ReplaceCardLog> lst = new List<W82ReplaceCardLog>();
                        using (IDataReader sdr = cmd.ExecuteReader())
                        {
                            while (sdr.Read())
                            {
                                W82ReplaceCardLog model = new W82ReplaceCardLog();
                                model.new_card_ID = (CheckHelper.IsDBNull(sdr[2]) == false) ? sdr[2].ToString() : "";
                                // A NULL old card id becomes "" here, unlike the other replace-log
                                // method.
                                model.old_card_ID = (CheckHelper.IsDBNull(sdr[3]) == false) ? sdr[3].ToString() : "";
                                model.oper_date = (CheckHelper.IsDBNull(sdr[0]) == false) ? Convert.ToDateTime(sdr[0]).ToString("yyyy-MM-dd HH:mm:ss") : "";
                                lst.Add(model);
                            }
                        }
                        msg.State = true;
                        msg.RetValue = JsonConvert.SerializeObject(lst);
                        return JsonConvert.SerializeObject(msg);
                    }
                }
            }
            catch (Exception ex)
            {

                // Uses the same error contract as the other queries: the exception is logged, and
                // State=false with a fixed message is returned.
                LogManager.Error(MethodBase.GetCurrentMethod().Name, "GetVipAccounReplaceLog执行异常," + ex.ToString());
                msg.State = false;
                msg.Message = "获取储值卡换卡流水发生异常!";
                return JsonConvert.SerializeObject(msg);
            }
        }

        /// <summary>
        /// Creates a provider-specific parameter through the command, so the same code works for
        /// any IDbCommand. A null value is stored as DBNull.Value, which ADO.NET uses for SQL NULL.
        /// The name must match a placeholder already appended to the SQL text.
        /// </summary>
        private static void AddSqlParameter(IDbCommand cmd, string name, object value)
        {
            IDbDataParameter param = cmd.CreateParameter();
            param.ParameterName = name;
            param.Value = value ?? DBNull.Value;
            cmd.Parameters.Add(param);
        }
    }
}
