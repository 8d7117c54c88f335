/*
 * Answers an item lookup request. Execute picks one of three SQL queries by the type string, runs
 * it through DataService.ExecuteDataSet with the inherited dbHelper, and returns the result
 * serialized as JSON. Item and branch numbers from the request are bound as SQL parameters, and
 * g_flag switches the special-sheet lookup between two different queries. An unknown type value,
 * or an exception raised inside the switch, becomes a failed TigerResult<string> with a localized
 * ErrKey.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Globals.Result;
using Newtonsoft.Json;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Models;
using ObmeNia.Service.Utility;
using static ObmeNia.Service.Utility.Utility;

namespace ObmeNia.Service.Request
{
    public class q_item_extend_request : base_request, IRequest
    {
        public string type { get; set; }

        public string branch_no { get; set; }

        public string item_no { get; set; }

        /// <summary>
        /// Only the value 1 selects the cross-branch query in DoLoadItemLatelySpecialSheet; 0 and
        /// every other value use the single-branch query.
        /// </summary>
        public int g_flag { get; set; } = 0;

        public string Execute()
        {
            string json = "";
            try
            {
                // Matching is on exact strings, so only "1", "6" and "8" are accepted; a null type
                // or one with padding falls to default.
                switch (type)
                {
                    case "1":
                        json = JsonConvert.SerializeObject(DoLoadItemInfo());
                        break;

                    case "6":
                        json = JsonConvert.SerializeObject(DoLoadItemLatelyInoutFlow());
                        break;

                    case "8":
                        json = JsonConvert.SerializeObject(DoLoadItemLatelySpecialSheet());
                        break;

                    default:
                        TigerResult<string> t = new TigerResult<string>(false, "参数值错误");
                        t.ErrKey = Globals.LangConfig.GetLangItem("search_error", "search");
                        json = JsonConvert.SerializeObject(t);
                        break;
                }
            }
            catch (Exception ex)
            {
                // The log entry carries the type so the failing query can be identified. A null
                // branch_no also ends up here, because Trim throws on it in the special-sheet
                // path.
                Tool.Logs.Error("ex_" + AccountConfig.WebConfig.LinkCode, string.Format("type:{0}  ex:{1}", type, ex.ToString()));
                TigerResult<string> t = new TigerResult<string>(false, ex.ToString());
                t.ErrKey = Globals.LangConfig.GetLangItem("search_error", "search");
                json = JsonConvert.SerializeObject(t);
            }
            return json;
        }

        private TigerResult<DataSet> DoLoadItemLatelyInoutFlow()
        {
            List<System.Data.SqlClient.SqlParameter> _ParameterList = new List<System.Data.SqlClient.SqlParameter>();
            _ParameterList.Add(CreateDbParameter("@item_no", item_no));
            _ParameterList.Add(CreateDbParameter("@branch_no", branch_no));
            // Only checked, non-voided sheets of the two listed types are counted. GROUP BY lists
            // every selected column, so it acts as duplicate removal, and two lines with the same
            // color, size and qty collapse into one row.
            string sql = @"SELECT 
d.branch_no,s.bs_name,
dc.item_no [i_item_no],dc.color_no [i_color_no],dc.size_no [i_size_no],dc.qty [i_qty]
FROM INOUT_DETAIL dc WITH ( NOLOCK ) 
INNER JOIN INOUT_SHEET d  WITH ( NOLOCK )  ON d.gid = dc.sheet_gid
INNER JOIN BA_SHOP s WITH(NOLOCK) ON d.branch_no=s.bs_no
WHERE dc.item_no=@item_no AND d.branch_no=@branch_no AND  d.check_flag='Y' AND d.blank_out<>'Y' 
AND isnull(d.paytype_chk,'N')<>'Y' AND ISNULL(d.shift_code,'') like '%-5png%'
AND d.sheet_type  IN ('1101','1102')
GROUP BY d.branch_no,s.bs_name,dc.item_no,dc.color_no,dc.size_no,dc.qty 
";
            return DataService.ExecuteDataSet(dbHelper, sql, _ParameterList.ToArray());
        }
        private TigerResult<DataSet> DoLoadItemLatelySpecialSheet()
        {
            if (g_flag == 1)
            {
                string brno = branch_no.Trim();
                // Branch 000 is never bound as given: this path substitutes a fixed shop code,
                // while the else path substitutes an empty string.
                if (brno == "000")
                {
                    brno = "NHB001";
                }
                List<System.Data.SqlClient.SqlParameter> _ParameterList = new List<System.Data.SqlClient.SqlParameter>();
                _ParameterList.Add(CreateDbParameter("@item_no", item_no));
                _ParameterList.Add(CreateDbParameter("@branch_no", brno));
                _ParameterList.Add(CreateDbParameter("@s_name", "SCAN"));
                _ParameterList.Add(CreateDbParameter("@mark", "非SCAN标记的数据"));
                // Both date parameters hold today's date at midnight, so a row passes only when
                // its lb_date is null or later than the start of today.
                _ParameterList.Add(CreateDbParameter("@lb_date", DateTime.Now.Date));
                _ParameterList.Add(CreateDbParameter("@lb_date1", DateTime.Now.Date));
                // The comma-joined ba_shop a is a cross join narrowed to the requested branch, so
                // branch_no is that branch on every row, while no holds the detail's p_branch.
                // i_qty keeps its sign when the sheet's own branch equals p_branch and is negated
                // otherwise: qty 5 on a sheet from branch X gives 5 when p_branch is X and -5 when
                // it is Y.
                string sql = @"select distinct a.bs_no branch_no,sd.p_branch no,case when sh.branch_no=sd.p_branch then sd.qty else sd.qty*(-1) end i_qty,sc.color_no i_color_no,sc.size_no i_size_no,sc.item_no i_item_no,bs.bs_name
FROM SPECIAL_DETAIL sc WITH(NOLOCK)
 iNNER JOIN special_sheet sh WITH(NOLOCK) ON sc.sheet_gid=sh.gid
 INNER JOIN special_detail sd WITH(NOLOCK) ON sd.sheet_gid=sh.gid and sd.item_no=sc.item_no
 INNER JOIN BA_SHOP bs WITH(NOLOCK) ON bs.bs_no=sd.p_branch
 INNER JOIN BA_SHOP bs2 WITH(NOLOCK) ON bs2.bs_no=sh.branch_no,
 ba_shop a
WHERE sh.sheet_type in ('2502') AND sc.item_no=@item_no AND a.bs_no=@branch_no AND sh.check_flag='Y' AND sh.blank_out<>'Y' 
AND bs2.bs_type='P' AND bs2.superior=@s_name AND ISNULL(sc.mark,'')<>@mark 
AND (sc.lb_date IS NULL or sc.lb_date >@lb_date) 
AND (sd.lb_date is null or sd.lb_date>@lb_date1) 
 AND isnull(sh.paytype_chk,'N')<>'Y'
group by sh.branch_no,sd.p_branch,sc.color_no,sc.size_no,sc.item_no,sh.sheet_type,bs.bs_name,a.bs_no,sd.qty
";
                return DataService.ExecuteDataSet(dbHelper, sql, _ParameterList.ToArray());
            }

            else
            {
                string brno = branch_no.Trim();
                if (brno == "000")
                {
                    brno = "";
                }
                List<System.Data.SqlClient.SqlParameter> _ParameterList = new List<System.Data.SqlClient.SqlParameter>();
                _ParameterList.Add(CreateDbParameter("@item_no", item_no));
                _ParameterList.Add(CreateDbParameter("@branch_no", brno));
                // Unlike the g_flag 1 query, this one has no blank_out or lb_date filter, and qty
                // is never negated.
                string sql = @"select a.branch_no,d.bs_name,dc.item_no [i_item_no],dc.color_no [i_color_no],dc.size_no [i_size_no],dc.qty [i_qty] 
FROM  SPECIAL_DETAIL dc WITH(NOLOCK),SPECIAL_SHEET a,ba_shop d
WHERE a.gid=dc.sheet_gid and a.branch_no=d.bs_no and dc.item_no=@item_no and a.branch_no=@branch_no and a.sheet_type='2502' and a.check_flag='Y' and isnull(a.paytype_chk,'N')<>'Y' group by a.branch_no,d.bs_name,dc.item_no,dc.color_no,dc.size_no,a.sheet_type,dc.qty;";
                return DataService.ExecuteDataSet(dbHelper, sql, _ParameterList.ToArray());
            }
        }

        /// <summary>
        /// 查询商品信息
        /// </summary>
        /// <returns></returns>
        private TigerResult<DataSet> DoLoadItemInfo()
        {
            List<System.Data.SqlClient.SqlParameter> _ParameterList = new List<System.Data.SqlClient.SqlParameter>();
            _ParameterList.Add(CreateDbParameter("@item_no", item_no));
            _ParameterList.Add(CreateDbParameter("@branch_no", branch_no));
            // There is no grouping, so each matching detail line comes back as its own row, newest
            // call_date first.
            string sql = @"select b.item_type i_item_type
               ,c.branch_no n_branch_no,c.call_date n_call_date,c.sheet_no n_sheet_no,
				d.bs_name n_bs_name
            from INOUT_DETAIL a (nolock)
            inner join ba_item b  (nolock)  on (b.item_no = a.item_no)
            inner join INOUT_SHEET c  (nolock)  on (c.gid = a.sheet_gid)
            inner join ba_shop d  (nolock)  on (d.bs_no = c.branch_no)
            where a.item_no = @item_no and c.sheet_type in ('1306', '1308') and
				c.branch_no = @branch_no order by c.call_date desc
";
            return DataService.ExecuteDataSet(dbHelper, sql, _ParameterList.ToArray());
        }

        /// <summary>
        /// The name is a literal, so renaming the class does not change it.
        /// </summary>
        public string RequestName()
        {
            return "q_item_extend_request";
        }
    }
}
