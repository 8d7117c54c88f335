/*
 * Prices one item under one or more price types by calling the f_get_history_price procedure once
 * per comma-separated type in a single batch, then returns the outcome as a JSON-serialized
 * result. Store, dock, customer and quantity parameters are shared by every call; each type gets
 * its own numbered parameter. Empty data is reported as a not-found failure, and any exception is
 * logged and turned into a failed result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Newtonsoft.Json;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Models;
using ObmeNia.Service.Tool;
using ObmeNia.Service.Utility;
using ObmeNia.Service.Resource;

namespace ObmeNia.Service.Request
{
    public class q_item_sheet_price_request : base_request, IRequest
    {

        /// <summary>
        /// 门店账套
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 码头
        /// </summary>
        public string branch_no_in { get; set; }

        /// <summary>
        /// 货品编号
        /// </summary>
        public string item_no { get; set; }

        /// <summary>
        /// 价格类型
        /// </summary>
        public string types { get; set; }

        /// <summary>
        /// 供应商批发客户的会员卡号  不是批发客户是空的
        /// </summary>
        public string supcust { get; set; }

        /// <summary>
        /// 数量  调价统一上传为0  
        /// </summary>
        public decimal qty { get; set; }

        /// <summary>
        /// 获取时间性价调试
        /// </summary>
        /// <returns></returns>
        public string Execute()
        {

            string rsp = "";
            string sql = string.Empty;
            try
            {
                // Null inputs are turned into empty strings so each shared parameter is bound with
                // a string value.
                if (string.IsNullOrEmpty(supcust))
                {
                    supcust = "";
                }

                if (string.IsNullOrEmpty(branch_no))
                {
                    branch_no = "";
                }

                if (string.IsNullOrEmpty(branch_no_in))
                {
                    branch_no_in = "";
                }

                // These five parameters are added once and reused by every call line built below,
                // so all price types are evaluated for the same store, dock, item, quantity and
                // customer.
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(Utility.Utility.CreateDbParameter("@qty", qty));
                parameters.Add(Utility.Utility.CreateDbParameter("@item_no", item_no));
                parameters.Add(Utility.Utility.CreateDbParameter("@cust_code", supcust));
                parameters.Add(Utility.Utility.CreateDbParameter("@branch_no", branch_no));
                parameters.Add(Utility.Utility.CreateDbParameter("@branch_no_in", branch_no_in));

                int index = 0;
                // A null types value throws here and ends up in the catch block as an error
                // result; for example "1,3" yields @hh1 = "1" and @hh2 = "3" and two call lines.
                string[] type = types.Split(',');
                for (int i = 0; i < type.Length; i++)
                {
                    string charge_type_1 = type[i];
                    index++;
                    parameters.Add(Utility.Utility.CreateDbParameter("@hh" + index, charge_type_1));
                    System.Guid objguid = System.Guid.NewGuid();
                    // A value from 10 to 999, from a Random seeded with a fresh Guid's hash, is
                    // written into the SQL text as the sixth call argument rather than bound as a
                    // parameter.
                    int rnd = new Random(objguid.GetHashCode()).Next(10, 1000);

                    // Each call is appended on its own line, so the whole batch runs in one
                    // ExecuteDataSet round trip.
                    sql = sql + string.Format("\r\ncall f_get_history_price(@branch_no,@item_no,@branch_no_in,@hh{0},@qty,{2},@cust_code)", index, charge_type_1, rnd);
                }
                //调用存储过程 
                var result = DataService.ExecuteDataSet(dbHelper, sql, parameters.ToArray());

                if (result.Result)
                {
                    // A successful call with no tables, or with an empty first table, is reported
                    // as RecordNotFound.
                    if (result.Data.Tables.Count == 0 || result.Data.Tables[0].Rows.Count == 0)
                    {
                        result.Result = false;
                        result.ErrKey = Message.RecordNotFound;
                        result.ErrMessage = Utility.Utility.GetMessage(Message.RecordNotFound);
                    }

                    // The first table is renamed even when it was just flagged as not found, so
                    // the JSON shape stays the same.
                    if (result.Data.Tables.Count > 0)
                    {
                        result.Data.Tables[0].TableName = "Table1";
                    }
                }

                rsp = JsonConvert.SerializeObject(result);
            }
            catch (System.Exception ex)
            {
                Tool.Logs.Error(Message.DatabaseLogTitle, ex.Message);
                // The 999 message carries the log title and exception text back to the caller.
                rsp = JsonConvert.SerializeObject(new Globals.Result.TigerResult<DataSet>(false, Utility.Utility.GetMessage(999, Message.DatabaseLogTitle, ex.Message)));
            }
            return rsp;
        }

        public string RequestName()
        {
            return "q_item_sheet_price";
        }
    }
}
