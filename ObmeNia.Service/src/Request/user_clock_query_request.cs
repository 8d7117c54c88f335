/*
 * Reads clock-in and clock-out records from USER_CLOCKINOUT. Execute serializes a paged query with
 * the newest clock_date first, filtered by oper_id when one is set, using the inherited page and
 * pageSize. That list returns IMG cast to VARCHAR, while GetImg fetches the raw IMG bytes for one
 * uc_id and converts each non-null value into an Image.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Globals ;
using Globals.Result ;
using ObmeNia.Service.InterFace;
using ObmeNia.Service;
using ObmeNia.Service.Utility;
using Ixdenex.DataAccessEx;
using System.Data;
using System.Drawing;

namespace ObmeNia.Service.Request
{
    /// <summary>
    ///  移动端打卡记录查询请求处理类
    /// </summary>
    public class user_clock_query_request : base_achieve_request, IRequest
    {
        public string Execute()
        {
        
            return JsonConvert.SerializeObject(query());
        }
        private TigerResult<DataTable> query()
        {
            string select = " CAST(IMG AS VARCHAR) AS IMG,  uc_id, oper_id, oper_name, clock_date, clock_type, clock_address, success, ip, oper_employee_id, remark ";
            // WHERE 1 = 1 lets each optional filter be appended beginning with "and".
            string FromWhere = " FROM USER_CLOCKINOUT WHERE 1 = 1 ";

            if (!string.IsNullOrEmpty(oper_id))
            {
                FromWhere += string.Format(" and oper_id = '{0}' ", SqlText(oper_id));
            }
          
            // Splitting on '&' gives the single sort entry clock_date desc.
            string[] orderby = "clock_date desc".Split('&');
            string distinct = "*";
            string wherestr = "";
            string primaryKey = "uc_id";
            return  DataService.GetDataForSql<DataTable>(dbHelper, select, FromWhere, wherestr, primaryKey, distinct, orderby, pageSize, page);

       
        }

        public List<Image> GetImg(string id)
        {
            SetDbHelper();
            string strsql = string.Format(" SELECT IMG FROM USER_CLOCKINOUT WHERE UC_ID = '{0}'", SqlText(id));
            Globals.Result.TigerResult<DataTable> result =  DataService.GetDataForSql<DataTable>(dbHelper, strsql);
            // A failed lookup throws, with ErrKey and ErrMessage joined by "--", instead of
            // returning an empty list.
            if (!result.Result)
                throw new Exception(result.ErrKey+"--" + result.ErrMessage);

            List<Image> iamges = new List<Image>();
            foreach( DataRow row in result.Data.Rows)
            {
                 // Rows whose image is NULL are skipped, so the list can be empty even when a row
                 // matched.
                 if (row.IsNull("IMG"))
                     continue;
                 iamges.Add(Globals.TigerConver.BytesToImage(((byte[])row["IMG"])));
            }
            return iamges;
        }



        /// <summary>
        /// 请求名
        /// </summary>
        /// <returns></returns>
        public string RequestName()
        {
            return "user_clock_query";
        }

        /// <summary>
        /// A null id passed by GetImg stays null and is formatted as '', so it matches only empty
        /// UC_ID values.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
       
    }
}
