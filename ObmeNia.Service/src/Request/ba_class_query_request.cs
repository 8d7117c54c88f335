/*
 * Lists the categories one level below a given class code for the current operator and returns
 * them as JSON. Execute builds SQL that filters on code length and prefix, runs it through
 * DataService and maps each row to a BaClass. A failed query is serialized as returned.
 */
using Globals.Result;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Utility;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 分类表查询
    /// </summary>
    public class ba_class_query_request:base_request,IRequest
    {
        public string class_no { get; set; }
        public string branch_no { get; set; }
        public string Execute()
        {
            // A null code becomes empty, so the query falls through to the top level.
            class_no = (class_no ?? "").Trim();
            // Codes grow by two characters per level, so children of a code of length n have
            // length n+2; an empty code lists the two-character top level.
            var level = 2;
            var where = "";
            if (!string.IsNullOrEmpty(class_no))
            {
                var len = class_no.Length;
                // For example, class_no "0102" has length 4, giving level 6 and the prefix filter
                // left(class_no,4)='0102'.
                level += len;
                where += string.Format(" and left(class_no,{0})='{1}'", len, class_no.Replace("'", "''"));
            }
            var sql = string.Format(@"select class_no,class_name,branch_no,oper_id,rela_date  from ba_class
where len(class_no)={0} and oper_id='{1}'", level, (Convert.ToString(oper_id) ?? "").Replace("'", "''"));
            var r = DataService.GetDataForSql<DataTable>(dbHelper, sql + where + " order by class_no");
            if (r.Result)
            {
                List<BaClass> basepricelist = new List<BaClass>();
                for (var i = 0; i < r.Data.Rows.Count; i++)
                {
                    // cls_id is the zero-based row position, so it follows the class_no ordering
                    // of the query.
                    basepricelist.Add(new BaClass()
                    {
                        class_no = r.Data.Rows[i]["class_no"] as string,
                        class_name = r.Data.Rows[i]["class_name"] as string,
                        cls_id = i
                    });
                }
                return Newtonsoft.Json.JsonConvert.SerializeObject(new TigerResult<List<BaClass>>(basepricelist));
            }
            else
            {
                return Newtonsoft.Json.JsonConvert.SerializeObject(r);
            }
        }

        public string RequestName()
        {
            return "分类表查询";
        }
    }
}
