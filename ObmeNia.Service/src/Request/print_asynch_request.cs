/*
 * Copies report templates from the SQLite template store into the rpt_Template table of a SQL
 * Server database named by dbServer and dbName. Execute builds a helper for that database and asks
 * MaxTime for the newest UpdateTime already there. It fetches the templates updated after that
 * time through Utility.DataService. Each template is then matched by RId through ExistsServer and
 * sent to TemplateUpdate or TemplateAdd. The add and update results are not checked, and the same
 * completion message is returned in every case.
 */
using Globals.Result;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Ixdenex.DataAccessEx;
using Tiger.Print.Converter;
using Tiger.Report.Design.Model;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 推荐同步数据库模板（报表引擎使用） 以sqlite作为模板库
    /// </summary>
    public class print_asynch_request : base_request, InterFace.IRequest
    {
        /// <summary>
        /// 数据库服务器
        /// </summary>
        public string dbServer { get; set; }

        public string dbName { get; set; }

        public string Execute()
        {
            DbHelper _helper;
            // A null server or database name becomes an empty string in the connection string.
            var connBuilder = new SqlConnectionStringBuilder
            {
                DataSource = dbServer ?? string.Empty,
                InitialCatalog = dbName ?? string.Empty,
                UserID = "report_user",
                Password = "YOUR_PASSWORD",
                MultipleActiveResultSets = true
            };
            _helper = DbHelper.GetHelper(connBuilder.ConnectionString);
            // nms holds the text of the target's largest UpdateTime. It is empty when the table
            // has no value or the query fails.
            string nms = MaxTime(_helper);
            // This filter is applied to the SQLite template query, so only templates changed after
            // the target's newest copy are fetched.
            string sqlWhere = $" and UpdateTime >'{nms}'";

            var tems = Utility.DataService.GetDataForSql<List<ReportTemplate>>(Utility.ConnectionSetting.ReportSqlitebDB, sqlWhere);
            // When the fetch fails, nothing is written, but the completion message below is still
            // returned.
            if (tems.Result)
            {
                foreach (var item in tems.Data)
                {
                    // RId is the key shared by both stores, so an existing row is overwritten and
                    // a missing one is inserted.
                    if (ExistsServer(_helper,item.RId))
                    {
                        TemplateUpdate(_helper, item);
                    }
                    else
                    {
                        TemplateAdd(_helper, item);
                    }
                }
            }
            return JsonConvert.SerializeObject(new TigerResult<string>("同步完成！"));
        }

        /// <summary>
        /// 当前指定数据库里面最大的updateTime时间
        /// </summary>
        /// <returns></returns>
        private string MaxTime(DbHelper _helper)
        {
            string sql;
            // string.Format is given no arguments here, so the text is used unchanged.
            sql = string.Format("SELECT max(UpdateTime) AS Expr1  FROM rpt_Template;");
            var temp = Utility.DataService.ExecuteScalar(_helper, sql);
            if (temp.Result)
            {
                if (temp.Data != null)
                {
                    // Only the string form of the value is kept.
                    return temp.Data.ToString();
                }
                else
                {
                    return "";
                }
            }
            return ""; 
        }

        /// <summary>
        /// 指定数据库是否存在RId
        /// </summary>
        /// <param name="_helper"></param>
        /// <returns></returns>
        private bool ExistsServer(DbHelper _helper,int rid)
        {
            string sql;
                sql = string.Format("SELECT RId   FROM rpt_Template where RId={0};", rid);
                var temp = Utility.DataService.ExecuteScalar(_helper, sql);
                if (temp.Result)
                {
                    // A null or empty scalar means no row has this RId.
                    if (temp.Data!=null && temp.Data.ToString()!="")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                return false;
        }

        /// <summary>
        /// 指定数据库新增
        /// </summary>
        /// <param name="_helper"></param>
        /// <param name="temp"></param>
        /// <returns></returns>
        private bool TemplateAdd(DbHelper _helper,ReportTemplate temp)
        {
            // RId is written explicitly, so the target row keeps the same id as the source
            // template. UpdateTime is not among the columns written.
            var sqlString = @"INSERT INTO rpt_Template (RId,TemplateName,DataJson,SourceXML)VALUES";
            // The text columns go through SqlText so that embedded single quotes are doubled.
            sqlString = sqlString + string.Format(@"('{0}','{1}','{2}','{3}');", temp.RId, SqlText(temp.TemplateName), SqlText(temp.DataJson), SqlText(temp.SourceXML));
            return Utility.DataService.ExecuteNonQuery(_helper,sqlString).Result;
        }
        /// <summary>
        /// 指定数据库修改
        /// </summary>
        /// <param name="_helper"></param>
        /// <param name="temp"></param>
        /// <returns></returns>
        private bool TemplateUpdate(DbHelper _helper, ReportTemplate temp)
        {
            // Only the name, data JSON and source XML are replaced; UpdateTime is left as it is.
            var sqlString = string.Format(@"update rpt_Template set TemplateName='{1}',DataJson='{2}',SourceXML='{3}'  WHERE RId = {0};", temp.RId, SqlText(temp.TemplateName), SqlText(temp.DataJson), SqlText(temp.SourceXML));
            return Utility.DataService.ExecuteNonQuery(_helper, sqlString).Result;
        }

        /// <summary>
        /// 转义SQL文本中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            // For example, a'b becomes a''b. A null value stays null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// This name identifies the request as print_asynch.
        /// </summary>
        public string RequestName()
        {
            return "print_asynch";
        }

       
    }
}
