/*
 * Returns one page of pick orders with their picking progress as JSON. Execute builds a filter
 * from the request fields and reads one page of masters through DataService. It then loads the
 * detail items for all sheet numbers on the page in a single query. When item_branch is set, it
 * also loads the per-branch rows by voucher number. These rows are attached to each master's
 * items, a progress figure is computed per item, and the whole result is serialized. Execute fills
 * in an empty item_branch before ItemBranch reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Utility;
using Newtonsoft.Json;
using ObmeNia.Service.Models;
using ObmeNia.Service;
using ObmeNia.Service.Tool;

namespace ObmeNia.Service.Request
{
    public class ta_pick_query_request : base_achieve_request, IRequest
    {
        // Query texts of the pick list: the order pick masters (toh), their items and the items
        // per branch; the paged master query orders by the requested branch first.
        private const string logtype = "ta_pick_query";
        private const string pick_query_sql = "ta_pick_master toh";
        private const string complete_qty = "";
        private const string need_qty = "toh.sheet_no";
        private const string order_by = "toh.*&case when toh.branch_no = '{0}' then 0 else 1 end as branch_first";
        private const string pick_item_sql = "select toh.sheet_no, toi.* from ta_pick_master toh inner join ta_pick_detail toi on toi.sheet_no = toh.sheet_no where 1 = 1";
        private const string ItemBranch_sql = "select toh.voucher_no as sheet_no, tob.* from ta_pick_master toh inner join ta_pick_branch tob on tob.sheet_no = toh.sheet_no where 1 = 1";
        /// <summary>
        /// 是否已结单
        /// </summary>
        public string is_end { get ; set; }
        /// <summary>
        /// 属性_branch_no
        /// </summary>
        public string branch_no { get ; set; }

        /// <summary>
        /// 属性_search
        /// </summary>
        public string search { get; set; }

        /// <summary>
        /// 是否根据门店查询,"":不查,门店编号:查 
        /// </summary>
        public string item_branch { get; set; }
        /// <summary>
        /// 功能_执行订单分拣查询
        /// </summary>
        /// <returns></returns>
        public string Execute()
        {
            string sql = pick_query_sql;
            // Every query keeps status 0 or 1 and excludes pick_status 9; later filters are
            // appended with " and ".
            string where_sql = " where toh.status in ('0','1') and toh.pick_status<>'9' ";
            string pick_group = "";
            // is_end and item_branch are defaulted here because later steps read them directly:
            // the completion filter, the order-by format and ItemBranch's empty check.
            if (string.IsNullOrEmpty(is_end))
            {
                is_end = "否";
            }
            if (string.IsNullOrEmpty(item_branch))
            {
                item_branch = "";
            }
            // normalize_is_end accepts only "null" or "not null", so the default "否" becomes "is
            // null" and selects orders without a completion date.
            where_sql += " and toh.complete_dt is " + normalize_is_end(is_end);

            if (!string.IsNullOrEmpty(oper_id))
            {
                // When the operator has a pick group, only branches listed for that group in
                // ta_pick_area_detail are shown; an empty group adds no filter.
                string pGroup = Utility.Utility.GetPickGroupforUser(dbHelper, serial_no, oper_id);

                if (pGroup != "")
                {
                    where_sql += " and branch_no in (select branch_no from ta_pick_area_detail where group_name = '" + escape_sql(pGroup) + "')";
                }
            }

            if (!string.IsNullOrEmpty(search))
            {
                where_sql += " and (toh.voucher_no like '%" + escape_sql(search) + "%')";
            }
            if (!string.IsNullOrEmpty(branch_no))
            {
                where_sql += " and toh.branch_no = '" + escape_sql(branch_no) + "' ";
            }
            // With item_branch "B01" this yields two select parts, "toh.*" and "case when
            // toh.branch_no = 'B01' then 0 else 1 end as branch_first". With an empty item_branch
            // the case expression compares against ''.
            string[] order_by_list = string.Format(order_by, escape_sql(item_branch)).Split(new char[] { '&' });


            Globals.Result.TigerResult<List<TaPickMaster>> result;
            try
            {
                result = DataService.GetDataForSql<List<TaPickMaster>>(dbHelper, sql, where_sql, pick_group, complete_qty, need_qty, order_by_list, pageSize, page);
                if (result.Result)
                {
                    var listMaster = new List<string>();
                    var listIDs = new List<string>();

                    foreach (TaPickMaster m in result.Data)
                    {
                        // Quoted, escaped keys are collected for IN lists: sheet numbers for the
                        // detail query and voucher numbers for the branch query.
                        listIDs.Add("'" + escape_sql(m.sheet_no) + "'");
                        listMaster.Add("'" + escape_sql(m.voucher_no) + "'");
                        m.branch_name_list = Utility.Utility.ConvertBranchList(dbHelper, m.branch_no_list, serial_no);
                    }

                    // The follow-up queries run only when the page has rows, so no empty IN ()
                    // list is ever built.
                    if (listMaster.Count > 0)
                    {
                        var voucher_nos = String.Join(",", listMaster);  //用逗号连接
                        var itmes = ItemBranch(voucher_nos);
                        var sheet_nos = String.Join(",", listIDs);

                        TaPickItem[] mitem;

                        var picks = GetPick(sheet_nos);
                        foreach (var mast in result.Data)
                        {
                            // If the detail query failed, every master is left without items
                            // instead of failing the whole page.
                            if (picks == null)
                                continue;

                            mitem = picks.Where(a => a.sheet_no == mast.sheet_no).ToArray();
                            foreach (var p in mitem)
                            {
                                // Branch rows are matched by the master's voucher number and the
                                // item number. The branch query aliases voucher_no as sheet_no, so
                                // a.sheet_no here holds a voucher number.
                                p.ItemBranch = itmes.Where(a => (a.sheet_no == mast.voucher_no && a.item_no == p.item_no)).ToArray();
                                calculation_speed_prog(p);
                            }

                            mast.items = mitem;
                        }
                    }

                    string result_json = JsonConvert.SerializeObject(result);
                    if (result.Result)
                    {
                        // On success, every "[]" in the serialized text is written as null.
                        result_json = result_json.Replace("[]", "null");
                    }
                    return result_json;
                }
                else
                {
                    string fail_json = JsonConvert.SerializeObject(result);
                    Logs.Debug(logtype, fail_json);
                    return fail_json;
                }
            }
            catch (Exception ex)
            {
                Logs.Error(logtype, ex.Message);
                return "{\"result\":false,'errkey':500,\"message\":\"" + ex.Message + "\"}";
            }
        }

        //获取悬浮窗的信息
        private List<TaPickItem> GetPick(string sheet_nos)
        {
            string _sql = pick_item_sql;
            // sheet_nos arrives already quoted and comma-joined from Execute, such as 'S1','S2'.
            _sql += string.Format(" and toh.sheet_no in({0}) ", sheet_nos);
         

            Globals.Result.TigerResult<List<TaPickItem>> _result;

            _result = DataService.GetDataForSql<List<TaPickItem>>(dbHelper, _sql);


            if (_result.Result)
            {
                return _result.Data;
            }
            else
            {
                Logs.Error(logtype, "返回值_false_errkey:" + _result.ErrKey + " message:" + _result.ErrMessage);
                // Returns null on failure so Execute can skip item attachment.
                return null;
            }
        }
        //获取商品的条码
        private List<TaPickItemBranch> ItemBranch(string voucher_nos)
        {
            // An empty item_branch means branch rows are not wanted, and an empty list is returned
            // without querying.
            if (item_branch == "")
                return new List<TaPickItemBranch>();
            string _sql = ItemBranch_sql;
            _sql += string.Format(" and toh.voucher_no in ({0}) ", voucher_nos);


            Globals.Result.TigerResult<List<TaPickItemBranch>> _result;

            _result = DataService.GetDataForSql<List<TaPickItemBranch>>(dbHelper, _sql);


            if (_result.Result)
            {
                return _result.Data;
            }
            else
            {
                Logs.Error(logtype, "返回值_false_errkey:" + _result.ErrKey + " message:" + _result.ErrMessage);
                return null;
            }
        }

        //计算进度
        private void calculation_speed_prog(TaPickItem pick)
        {
            // Progress is built from three parts: 30 points when frist_pick is 1, up to 40 from
            // picked quantity and up to 30 from loaded quantity, for at most 100.
            decimal speed = 0, mean;
            if (pick.frist_pick == 1)
                speed = 30;

            // The quantity is capped at need_qty, so over-picking counts as 100 percent.
            if (Convert.ToDecimal(pick.pick_qty) > pick.need_qty)
            {
                mean = pick.need_qty;
            }
            else
                mean = Convert.ToDecimal(pick.pick_qty);
            // The mean > 0 check also avoids division by zero. Since mean never exceeds need_qty,
            // a positive mean implies a positive need_qty.
            if (mean > 0)
            {
                mean = mean / pick.need_qty * 100;
                speed = speed + mean * (decimal)(0.4);
            }


            if (Convert.ToDecimal(pick.load_qty) > pick.need_qty)
            {
                mean = pick.need_qty;
            }
            else
                mean = Convert.ToDecimal(pick.load_qty);
            if (mean > 0)
            {
                mean = mean / pick.need_qty * 100;
                speed = speed + mean * (decimal)(0.3);
            }

            // Example: need 10, picked 5, loaded 10 and frist_pick 1 give 30 + 50×0.4 + 100×0.3 =
            // 80.00.
            pick.speed_prog = Math.Round(speed, 2);
        }

        private static string escape_sql(string value)
        {
            // Single quotes are doubled so the value fits inside a quoted SQL literal; null passes
            // through unchanged.
            return value == null ? null : value.Replace("'", "''");
        }

        private static string normalize_is_end(string value)
        {
            // Whitespace runs are collapsed to single spaces and the text is lower-cased, so " NOT
            // Null " becomes "not null".
            string v = string.Join(" ", (value ?? "").Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)).ToLowerInvariant();
            if (v == "null" || v == "not null")
                return v;
            // Any other text, including "否", falls back to "null".
            return "null";
        }

        public string RequestName()
        {
            return "门店WMS_订单分拣_查看进度";
        }
    }
}
