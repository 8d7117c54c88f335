/*
 * Builds a paged list of warehouse application sheets from the VWhApplyMaster view, attaches each
 * sheet's detail lines, and returns the result as JSON. Execute first loads detail rows for the
 * requested flow_ids. If any are found, their sheet numbers limit the master query; otherwise the
 * search text filters the master columns. Each master then gets its matching preloaded details, or
 * a per-sheet detail query, and total_qty sums their order_qty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Models;
using Newtonsoft.Json;
using ObmeNia.Service.Utility;
using Ixdenex.DataAccessEx;
using ObmeNia.Service.Tool;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 作业单据清单
    /// </summary>
    public class wh_apply_master_request : base_achieve_request, IRequest
    {
        public string search { get; set; }

        public string branch_no { get; set; }//分支机构

        public string flow_ids { get; set; }

        public string Execute()
        {
            // This runs before branch_no gets its "000" default, so the flow query uses branch_no
            // exactly as received.
            List<WhApplyDetail> list = ApplyDetail();
            try
            {
                string sheet_nos = "";
                if (list.Count > 0)
                {
                    // Each sheet number is quoted and escaped, e.g. AB and C'D become 'AB','C''D'
                    // for the IN list.
                    string[] ids = list.Select(x => "'" + SqlEscape(x.sheet_no) + "'").ToArray();
                    sheet_nos = string.Join(",", ids);
                }
                string table = "VWhApplyMaster";
                string where = "1=1";
                // Search text is applied to masters only when no flow details were found.
                if (!string.IsNullOrEmpty(sheet_nos))
                {
                    where += $" and sheet_no in ({sheet_nos})";
                }
                else if (!string.IsNullOrEmpty(search))
                {
                    string key = SqlEscape(search);
                    where += $" and (sheet_no like '%{key}%' or cust_name like '%{key}%' or sheet_kind like '%{key}%' or src_sheet_no like '%{key}%' or serial_no like '%{key}%' or sheet_starter like '%{key}%') ";
                }
                if (string.IsNullOrEmpty(branch_no))
                {
                    branch_no = "000";
                }
                // "000" means no branch filter, so every branch is returned.
                if (branch_no != "000")
                {
                    where += $" and branch_no='{SqlEscape(branch_no)}'";
                }
                string col = "*";
                string key_column = "sheet_no";
                string group_by = "";
                string sortfields = "order by dept_no asc";

                Logs.Debug("table", table + "," + where + "," + group_by + "," + sortfields);
                var result = DataService.GetDataForSql<List<WhApplyMaster>>(dbHelper, table, where, group_by, sortfields, key_column, col.Split('&'), pageSize, page);
                foreach (var master in result.Data)
                {
                    // With no preloaded details, each master runs its own query against
                    // VWhApplyDetail2.
                    if (list.Count <= 0)
                    {
                        master.Detail = ApplyDetail(master.sheet_no).ToArray();
                    }
                    else
                    {
                        master.Detail = list.Where(x => x.sheet_no == master.sheet_no).ToArray();
                    }
                    if (master.Detail == null) continue;
                    master.total_qty = master.Detail.Sum(x => x.order_qty);
                }

                string re = JsonConvert.SerializeObject(result);
                if (result.Result)
                {
                    // This replaces every occurrence of the text DateTime anywhere in the
                    // serialized JSON, not just in date fields.
                    re = re.Replace("DateTime", "var date = new Date(");
                }
                return re;
            }
            catch (Exception e)
            {
                Logs.Error("wh_apply_master_request", e.Message);
                // Failures are logged and returned as a result:false text carrying the exception
                // message.
                return "{result:false,info:" + e.Message + "}";
            }
        }


        List<WhApplyDetail> ApplyDetail()//作业流程明细
        {
            // A null flow_ids does not stop here. It becomes an empty string and queries
            // sheet_kind in ('').
            if (flow_ids == "") return new List<WhApplyDetail>();
            // Splitting on the quote-comma-quote separator lets each kind be escaped separately,
            // e.g. A','B gives in ('A','B').
            string kinds = string.Join("','", (flow_ids ?? "").Split(new[] { "','" }, StringSplitOptions.None).Select(SqlEscape));
            var query = $"select * from WhApplyDetail where sheet_kind in ('{kinds}') and branch_no='{SqlEscape(branch_no)}' ";
            var result = DataService.GetDataForSql<List<WhApplyDetail>>(dbHelper, query);
            if (result.Result) return result.Data;
            return new List<WhApplyDetail>();
        }
        List<WhApplyDetail> ApplyDetail(string sheet_no)//作业单明细
        {
            var query = $"select * from VWhApplyDetail2 where sheet_no='{SqlEscape(sheet_no)}' and branch_no='{SqlEscape(branch_no)}' ";
            if (!string.IsNullOrEmpty(search))
            {
                string key = SqlEscape(search);
                query += $" and (prod_no like '%{key}%' or color like '%{key}%' or size like '%{key}%') ";
            }
            var result = DataService.GetDataForSql<List<WhApplyDetail>>(dbHelper, query);
            if (result.Result && result.Data != null) return result.Data;
            return new List<WhApplyDetail>();
        }

        private static string SqlEscape(string value)
        {
            // Doubling single quotes keeps values inside their SQL literal. A null input stays
            // null.
            return value?.Replace("'", "''");
        }

        public string RequestName()
        {
            return "wh_apply_master_request";
        }
    }
}
