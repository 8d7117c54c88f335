/*
 * Runs the stored procedure dbo.p_q_default with the request's class_no, maps the first row of its
 * first result table onto an ItemDefault, and returns it as a JSON TigerResult. If the data call
 * reports failure, that result is serialized unchanged; any exception is logged and returned as a
 * failure result.
 */
using Globals.Result;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq.Expressions;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Utility;

namespace ObmeNia.Service.Request
{
    public class q_item_default_request : base_achieve_request, IRequest
    {
        /// <summary>
        /// 类型
        /// </summary>
        public string class_no { get; set; }

        public string Execute()
        {
            SqlParameter[] parameters = null;
            string sql = $"EXEC dbo.p_q_default @class_no";
            parameters = new SqlParameter[] {
                new SqlParameter("@class_no",class_no)
            };
            try
            {
                TigerResult<DataSet> result = DataService.ExecuteDataSet(dbHelper, sql, parameters);

                if (result.Result)
                {
                    // Only the first row is read, so an empty table throws here and ends up as the
                    // server-error failure below.
                    ItemDefault item = GetItem<ItemDefault>(result.Data.Tables[0].Rows[0]);
                    TigerResult<ItemDefault> data = new TigerResult<ItemDefault>() { Data = item };
                    data.Result = true;
                    return JsonConvert.SerializeObject(data);
                }
                else
                {
                    return JsonConvert.SerializeObject(result);
                }
            }
            catch (Exception ex)
            {
                Service.Tool.Logs.Error("q_item_default_request", ex.Message);
                // The failure carries the message prefixed with the server-error text and the code
                // "0".
                return JsonConvert.SerializeObject(TigerResult<object>.Instance.Failure("服务器错误:" + ex.Message, "0"));
            }
        }

        /// <summary>
        /// Produces one model per row, in row order.
        /// </summary>
        public static List<T> GetModelFromDB<T>(DataTable dt)
        {
            List<T> models = new List<T>();
            foreach (DataRow dr in dt.Rows)
            {
                T model = GetItem<T>(dr);
                models.Add(model);
            }
            return models;
        }
        static T GetItem<T>(object dr)
        {
            try
            {
                Type temp = typeof(T);
                T obj = Activator.CreateInstance<T>();
                // For each column, properties are scanned until one whose name matches the column
                // name ignoring case; the break keeps that first match only.
                foreach (DataColumn column in ((DataRow)dr).Table.Columns)
                {
                    foreach (System.Reflection.PropertyInfo pro in temp.GetProperties())
                    {
                        if (pro.Name.ToLower() == column.ColumnName.ToLower())
                        {
                            if (((DataRow)dr)[column.ColumnName] == System.DBNull.Value)
                            {
                                // A DBNull cell is stored as an empty string rather than null.
                                pro.SetValue(obj, "", null);
                            }
                            else
                            {
                                // The raw cell value is assigned unchanged, so the property type
                                // must accept the column's value type.
                                pro.SetValue(obj, ((DataRow)dr)[column.ColumnName], null);
                            }
                            break;
                        }
                    }
                }
                return obj;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        public string RequestName()
        {
            // The name under which this request is identified.
            return "q_item_default";
        }

    }
}
