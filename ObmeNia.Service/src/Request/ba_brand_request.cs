/*
 * Answers a brand lookup. Execute builds a filter on the ba_brand table from the optional search
 * text and brand code, runs it through DataService.GetDataForSql with the inherited paging values
 * and newest brand_id first, and returns the result wrapper serialized as JSON. RequestName gives
 * the request's display name.
 */
namespace ObmeNia.Service.Request
{
    using Globals;
    using Newtonsoft.Json;
    using System;
    using System.Data;
    using ObmeNia.Service.Utility;

    public class ba_brand_request : base_achieve_request, InterFace.IRequest
    {
        /// <summary>
        /// 根据品牌名进行搜索
        /// </summary>
        public string search { get; set; }
        /// <summary>
        /// 品牌编码
        /// </summary>
        public string brand_no { get; set; }
        public string Execute()
        {
            string table = "ba_brand";
            string cols = "";
            string col = "";
            string where = "";
            string order = "brand_id desc";
            string sort = "";
            string[] sortarr = sort.Split('&');
            if (!string.IsNullOrEmpty(search))
            {
                // Matches an exact spelling code or any brand name containing the text; single
                // quotes are doubled so the value stays inside the SQL literal, e.g. O'Neil
                // becomes O''Neil.
                cols += string.Format("(chr_spell = '{0}' or brand_name like'%{0}%')", search.Replace("'", "''"));
            }
            if (!string.IsNullOrEmpty(brand_no))
            {
                cols += string.Format("brand_no = '{0}'", brand_no.Replace("'", "''"));
            }
            Globals.Result.TigerResult<DataTable> data = DataService.GetDataForSql<DataTable>(dbHelper, table, cols, col, order, where, sortarr, pageSize, page);
            if (data.Result)
            {
                data.Data.TableName = "ba_brand";
            }
            return JsonConvert.SerializeObject(data);
        }

        public string RequestName()
        {
            return "品牌";
        }
    }
}
