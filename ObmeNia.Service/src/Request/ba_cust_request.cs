/*
 * Builds a filtered, paged query over the ba_cust table from an optional free-text search and an
 * optional customer number, runs it through DataService with the page values from the base class,
 * and returns the serialized result as JSON.
 */
using System;
using Newtonsoft.Json;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Utility;
using System.Data;

namespace ObmeNia.Service.Request
{
    public class ba_cust_request : base_achieve_request, IRequest
    {
        public string search { get; set; }
        public string cust_no { get; set; }
        public string Execute()
        {
            // The always-true start lets each optional filter be appended as " and ..." whatever
            // the mix.
            string strWhere = "where 1=1";
            string table = "ba_cust";
            string columns = "*";
            string strGroup = "";
            string orderstr = "";
            string unionStr = "";
            if (!string.IsNullOrEmpty(search))
            {
                // One term is matched as a substring in every listed column; doubling quotes keeps
                // it inside the literal, so O'Neil becomes O''Neil.
                strWhere += string.Format(" and ([linkman] like '%{0}%' or isnull([linkman_ex], '') like '%{0}%' or [mobile_no] like '%{0}%' or isnull([phone_no], '') like '%{0}%' or isnull([cust_name], '') like '%{0}%' or isnull([email], '') like '%{0}%' or isnull([qq], '') like '%{0}%' or isnull([country], '') like '%{0}%' or isnull([province], '') like '%{0}%' or isnull([city], '') like '%{0}%' or isnull([area], '') like '%{0}%' or isnull([address], '') like '%{0}%' or isnull([remark], '') like '%{0}%' or [cust_no] like '%{0}%')", search.Replace("'", "''"));
            }

            if (!string.IsNullOrEmpty(cust_no))
            {
                strWhere += string.Format(" and [cust_no]='{0}'", cust_no.Replace("'", "''"));
            }

            // With an empty union string, Split yields one empty element.
            var data = DataService.GetDataForSql<DataTable>(dbHelper, table, strWhere, strGroup, columns, orderstr, unionStr.Split('&'), pageSize, page);

            if (data.Result)
            {
                // The name is set only on success.
                data.Data.TableName = "dtCust";
            }


            return JsonConvert.SerializeObject(data);

        }

        public string RequestName()
        {
            return "客户数据";
        }
    }
}
