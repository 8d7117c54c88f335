/*
 * Loads the item lines of one sheet and returns them as JSON. Execute checks the request type, and
 * for "1" DoLoadSaleItemInfo builds a parameterized query over Purorders, the supply item data and
 * summed scan counts. It runs that query and wraps the DataSet in a TigerResult. The supplier,
 * class, brand and search properties must be set before Execute, and each one adds its condition
 * and parameter only when it is non-empty. Any other type, or any exception, produces a failed
 * TigerResult that is serialized the same way, so the caller always gets a JSON string.
 */
using Globals.Result;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Tool;
using ObmeNia.Service.Utility;
using Ixdenex.DataAccessEx;
using TigerPay.Models;

namespace ObmeNia.Service.Request
{
    public class q_cust_sale_detail_extend_request : base_request, IRequest
    {
        private string _type;
        private string _sheet_no;
        private string _search;

        public string type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string sheet_no
        {
            get { return _sheet_no; }
            set { _sheet_no = value; }
        }

        public string search
        {
            get { return _search; }
            set { _search = value; }
        }

        private string _sup_no;

        public string sup_no
        {
            get { return _sup_no; }
            set { _sup_no = value; }
        }

        private string _class_no;

        public string class_no
        {
            get { return _class_no; }
            set { _class_no = value; }
        }

        private string _brand_no;

        public string brand_no
        {
            get { return _brand_no; }
            set { _brand_no = value; }
        }
        /// <summary>
        /// Exceptions never escape this method: they are logged together with the type and turned
        /// into a failed result whose message is the full exception text.
        /// </summary>
        public string Execute()
        {
            string result_json = string.Empty;
            try
            {
                // Only the exact string "1" is handled, so null, " 1" or any other value goes to
                // the error branch.
                if (type == "1")
                {
                    result_json = JsonConvert.SerializeObject(DoLoadSaleItemInfo());
                }
                else
                {
                    var result1 = new TigerResult<string>(false, "error_request_data_error");
                    result1.ErrKey = "???s????";
                    result_json = JsonConvert.SerializeObject(result1);
                }
            }
            catch (Exception ex)
            {
                Logs.Error("q_unfinished_sale_request", string.Format("Execute --> request type = {0}  {1}", type, ex.ToString()));

                var result = new TigerResult<string>(false, ex.ToString());
                result.ErrKey = "???s????";
                result_json = JsonConvert.SerializeObject(result);
            }
            return result_json;
        }

        /// <summary>
        /// 载入销售明细单商品资料
        /// </summary>
        /// <returns></returns>
        private TigerResult<DataSet> DoLoadSaleItemInfo()
        {
            var parameters = new List<System.Data.SqlClient.SqlParameter>();

            // The sheet number is the only filter that is always applied; the optional conditions
            // below are appended in a fixed order, and each has its own parameter name.
            parameters.Add(Utility.Utility.CreateDbParameter("@tran_no", sheet_no));
            // The scans are summed per sheet and item before joining, so several scan rows give
            // one total. With no scans FactQty is null, and unkeyed_qty then falls back to the
            // full Qty. The "w.pluName is not null" test also drops items with no supply row, turning
            // the left join into an inner join.
            string sql = @"select a.Sheet_No,a.Pluno,w.PluName,
			a.Unit,a.Qty, u.FactQty  as mkeyed_qty, (a.Qty-isnull(u.FactQty,0)) as  unkeyed_qty , --收货量 实扫量  未扫量
			a.PurPrice,a.ToTal_Fee as ToTal_Fee,a.Fee_taxType,a.Fee_tax,a.Sale_Price,(a.Qty*a.Sale_Price) as ToTal_Fee_sp,a.Fee_Tax_sp
			,a.Fee_taxType_sp
            from Purorders a WITH(index(purorders_index2))
            LEFT JOIN supply w on a.pluno=w.pluno
			left join(select sum(FactQty) as FactQty,Sheet_No,PluNo from UsageSheet_Check group by Sheet_No,PluNo)U on  a.Sheet_No=u.Sheet_No and a.Pluno=u.PluNo
            where a.sheet_no=(@tran_no)  and w.pluName is not null ";

            if (!string.IsNullOrEmpty(sup_no))
            {
                // A line is kept when any one of these five supplier columns equals sup_no,
                // whether it is the line's own supplier or one of the item's four.
                sql += " and (a.sup_no=(@sup_no) or w.sup1no=(@sup_no) or w.sup2no=(@sup_no) or w.sup3no=(@sup_no) or w.sup4no=(@sup_no))";
                parameters.Add(Utility.Utility.CreateDbParameter("@sup_no", sup_no));
            }
            if (!string.IsNullOrEmpty(class_no))
            {
                sql += " and w.ClassNo like (@class_no)";
                // The trailing "%" makes this a prefix match: class_no "01" keeps classes such as
                // "01" and "0105".
                parameters.Add(Utility.Utility.CreateDbParameter("@class_no", class_no + "%"));
            }
            if (!string.IsNullOrEmpty(brand_no))
            {
                sql += " and w.BrandNo=(@brand_no) ";
                parameters.Add(Utility.Utility.CreateDbParameter("@brand_no", brand_no));
            }


            if (!string.IsNullOrEmpty(search))
            {
                // The item number is a substring match, so search "123" is bound as "%123%".
                // plu_mix1 and plu_mix4 are compared with the raw text and no wildcards added, so
                // they match only that value unless the caller puts wildcards in it.
                sql += "\r\n and (a.pluno like (@search_str) or w.plu_mix1 like @seach_store_str or w.plu_mix4 like @seach_store_str)";
                parameters.Add(Utility.Utility.CreateDbParameter("@search_str", "%" + search + "%"));
                parameters.Add(Utility.Utility.CreateDbParameter("@seach_store_str", search));
            }


            // Lines are grouped by the two tax types in descending order. Within a group, the
            // largest cost total comes first, and ties are settled by the sale-price total.
            sql += @" order by  Fee_taxType desc,Fee_taxType_sp desc,ToTal_Fee desc,ToTal_Fee_sp desc";


            return DataService.ExecuteDataSet(dbHelper, sql,
                parameters.ToArray());
        }

        public string RequestName()
        {
            return "???????????";
        }
    }
}
