/*
 * Searches suppliers in ba_sup and returns one page as JSON. DoQuerySup assembles table, filter
 * and ordering fragments and passes them, with the inherited pageSize and page, to
 * DataService.GetDataForSql. Execute then serializes the resulting TigerResult. ConverGroup
 * separately buckets a supplier list by the first letter of sup_pym.
 */
using System.Collections.Generic;
using System.Linq;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Models;
using ObmeNia.Service.Utility;
using Globals;
using Globals.Result;
using Newtonsoft.Json;

namespace ObmeNia.Service.Request
{
    public class q_supplier_request : base_achieve_request, IRequest
    {
        public string search { get; set; }

        public string Execute()
        {
            return JsonConvert.SerializeObject(DoQuerySup());
        }

        /// <summary>
        /// 获取供应商信息
        /// </summary>
        /// <returns></returns>
        public TigerResult<List<BaSup>> DoQuerySup()
        {
            string table = "ba_sup s (nolock)";
            string field = "";
            string group = "";
            var str = @"s.is_back,s.sup_name,s.sup_no,s.sup_pym";
            string strWhere = @"  ";
            // A null or empty search leaves the filter as whitespace. Otherwise single quotes are
            // doubled before the text is placed into the three LIKE patterns and the IN list.
            if (!string.IsNullOrEmpty(search))
            {
                strWhere = strWhere + string.Format(@"
 AND (s.sup_no LIKE '%{0}%' 
      OR s.sup_name LIKE '%{0}%' 
      OR CONVERT(nvarchar(MAX), s.data_union) LIKE '%{0}%' 
	  OR s.sup_userid IN ('{0}'))
", search.Replace("'", "''"));
            }

            // The string holds no '&', so the Split below yields a one-element array containing
            // the whole ORDER BY clause.
            string strOrder = " ORDER BY " + str;
            string sql = @"  ";
            try
            {
                return DataService.GetDataForSql<List<BaSup>>(dbHelper, table, strWhere, field, group, sql, strOrder.Split('&'), pageSize, page);
            }
            catch (System.Exception ex)
            {
                Tool.Logs.Error("get ex ", ex.Message);
                return new TigerResult<List<BaSup>>(false, ex.Message) { ErrKey = LangConfig.GetLangItem("search_error", "search") };
            }
        }

        public List<group_sup> ConverGroup(List<BaSup> _list)
        {
            // is_back "Y" or an empty sup_pym gives the key "". Otherwise the key is the first
            // character, so "abc" gives "a" and "Abc" gives a separate "A" group. Groups appear in
            // order of first occurrence.
            var result = from a in _list
                         group a by a.is_back == "Y" ? ("")
                               : string.IsNullOrEmpty(a.sup_pym) ? ("") : a.sup_pym.Substring(0, 1) into g
                         select new
                         {
                             key = g.Key,
                             sups = g.ToArray()
                         };

            List<group_sup> _result = new List<group_sup>();
            foreach (var item in result)
            {
                _result.Add(new group_sup(item.key, item.sups));
            }
            return _result;
        }

        public string RequestName()
        {
            return "q_supplier_request";
        }


    }
}
