/*
 * Answers a supplier lookup request: Execute runs Sup to fetch one page of suppliers, then, if
 * rows come back, regroups them by first pinyin letter through ConverGroup and returns JSON. Sup
 * builds SQL text from DataService constants plus the search and item_no properties. When both
 * properties are set, GetSupforItem first finds the suppliers with a price row for that item, and
 * Sup limits the query and its sort to them. group_sup is the shape of each group in the reply.
 */
using Globals.Result;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Models;
using ObmeNia.Service.Tool;
using ObmeNia.Service.Utility;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 供应商
    /// </summary>
    public class ba_sup_request : base_achieve_request, IRequest
    {
        /**搜索名称、编号、拼音*/
        public string search { get; set; }
        /**商品编号*/
        public string item_no { get; set; }
        /// <summary>
        /// Failed queries and empty pages are serialized as the raw supplier result; only a
        /// non-empty page is regrouped, with Total copied over so the paging count survives the
        /// conversion.
        /// </summary>
        public string Execute()
        {
            TigerResult<List<BaSup>> _result = null;
            _result = Sup();
            if (_result.Result)
            {
                if (_result.Data.Count > 0)
                {
                    var rst = new TigerResult<List<group_sup>>(ConverGroup(_result.Data));

                    rst.Total = _result.Total;
                    return JsonConvert.SerializeObject(rst);
                }
                else
                {
                    return JsonConvert.SerializeObject(_result);
                }
            }
            else
            {
                return JsonConvert.SerializeObject(_result);
            }
        }
        public TigerResult<List<BaSup>> Sup()
        {
            string filed = DataService.SELECT_FIELD_SUP;
            string sql = DataService.SELECT_SQL_SUP;
            string tpCol_ = "R_COL_SALE";
            string _sql = "";
            // The item restriction is only looked up when a search term is given; with item_no but
            // no search, no supplier filter is added.
            if (!string.IsNullOrEmpty(search))
            {
                // Single quotes are stripped from the search property itself before it is spliced
                // into the LIKE patterns below.
                search = search.Replace("'", "");
                var sup = GetSupforItem();
                if (sup != "")
                {
                    // GetSupforItem joins ids with '&', e.g. "'A1'&'B2'", which becomes
                    // "'A1','B2'" for both the sort expression and the IN list.
                    tpCol_ = $",({DataService.FIELD_FOR_SORT_ITEM}{sup.Replace("&", ",")}) ORDERBYNUMBER";
                    sql += string.Format($" and D.SPO_ID in ({sup.Replace("&", ",")})", new object[0]);
                }
            }
            if (!string.IsNullOrEmpty(search))
            {
                sql += string.Format(" and (sup_name like '%{0}%' or sup_no like '%{0}%' or sup_pinyin like '%{0}%')", search);
            }
            _sql = "SELECT" + tpCol_;
            var key = "DESCRIBE";
            string sqlwhere = "";
            var orderby = "";
            try
            {
                return DataService.GetDataForSql<List<BaSup>>(this.dbHelper, filed, sql, sqlwhere, orderby, key, _sql.Split('&'), pageSize, page);
            }
            catch (Exception ex)
            {
                // An exception is logged and turned into a failed result with ErrKey sql_error, so
                // Execute still serializes a reply.
                Logs.Error("ba_sup_request.Sup", ex.Message);
                return new TigerResult<List<BaSup>>(false, ex.Message) { ErrKey = "sql_error" };
            }
        }
        /// <summary>
        /// 获取供应商供应该商品的供应商
        /// </summary>
        /// <returns></returns>
        private string GetSupforItem()
        {
            try
            {
                if (string.IsNullOrEmpty(this.item_no))
                    return "";
                // Quotes in item_no are doubled so the literal stays intact; every failure path,
                // including an exception, yields an empty string, which Sup treats as no
                // restriction.
                string _sql = string.Format("SELECT A.SPO_ID FROM SPO_PRICE_DET A WHERE A.ITEM_NO='{0}'", item_no.Replace("'", "''"));
                var da = DataService.GetDataForSql<System.Data.DataTable>(dbHelper, _sql);
                string result = "";
                if (da.Result)
                {
                    foreach (System.Data.DataRow row in da.Data.Rows)
                    {
                        if (result.Trim() != "")
                            result += "&";
                        if (row["SPO_ID"].ToString().Trim() != "")
                            result += "'" + row["SPO_ID"].ToString() + "'";
                    }
                    return result;
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                return "";
            }
        }
        /// <summary>
        /// 按拼音首字母分组
        /// </summary>
        /// <param name="_list"></param>
        /// <returns></returns>
        public List<group_sup> ConverGroup(List<BaSup> _list)
        {
            // Suppliers with is_back "1" or no sup_pym go under "~"; others go under the first
            // character of sup_pym, e.g. "zhang" gives "z". Groups follow the order in which their
            // first member appears, and members keep list order.
            var query = from t in _list
                        group t by t.is_back == "1" ? "~" : (string.IsNullOrEmpty(t.sup_pym) ? "~" : t.sup_pym.Substring(0, 1)) into g
                        select new
                        {
                            key = g.Key,
                            sups = g.ToArray(),
                        };
            List<group_sup> group = new List<group_sup>();

            foreach (var item in query)
            {
                group.Add(new group_sup(item.key, item.sups));
            }
            return group;
        }
        public string RequestName()
        {
            return "is_sup_bd_sales";
        }
    }

    /// <summary>
    /// One group in the reply: group holds the key from ConverGroup and sups the suppliers sharing
    /// it.
    /// </summary>
    public class group_sup
    {
        string group_;
        BaSup[] sups_;
        public group_sup()
        {

        }
        public group_sup(string group_, BaSup[] sups_)
        {
            this.group = group_;
            this.sups = sups_;
        }
        public string group { get => group_; set => group_ = value; }
        public BaSup[] sups { get => sups_; set => sups_ = value; }
    }
}
