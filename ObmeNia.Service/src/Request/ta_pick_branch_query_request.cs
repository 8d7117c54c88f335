/*
 * Queries the active pick-branch rows of the current branch, optionally narrowed by a list of
 * branch numbers and a pick number, attaches each row's matching pick items, and returns the
 * result as JSON. Execute can fill branch_no_list from a route-based branch lookup before either
 * query is built. getItems reads that same property, so both queries filter on the same set of
 * branches. Rows that end up with no items are moved to the end of the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Models;
using Newtonsoft.Json;
using System.Data.SqlClient;
using Globals.Result;
using ObmeNia.Service.Utility;


namespace ObmeNia.Service.Request
{
    public class ta_pick_branch_query_request : base_request, IRequest
    {
        public string routes { get; set; }

        /// <summary>
        /// Comma-separated branch numbers; when this is empty and routes is set, Execute overwrites
        /// it with the branch numbers found for those routes.
        /// </summary>
        public string branch_no_list { get; set; }

        public string branch_no { get; set; }

        public string search { get; set; }

        public string Execute()
        {
            var sql = ""; //sql语句
            //1、查询拣货分配
            sql += "SELECT * FROM ta_pick_branch AS i ";
            sql += string.Format(" WHERE   i.delete_flag = 'N'   AND i.branch_no = '{0}'", SqlText(branch_no)); //org_no

            // An explicit branch list takes precedence, so the route lookup runs only when no list
            // was given.
            if (string.IsNullOrEmpty(branch_no_list) && !string.IsNullOrEmpty(routes))
            {
                var req = new ba_branch_request(); //调用网点查询接口，获取网点列表。
                req.serial_no = this.serial_no;
                req.SetDbHelper();
                req.routes = routes;
                TigerResult<List<BaBranch>> branches_result = req.Realize();

                if (branches_result.Result)
                {
                    branch_no_list = "";
                    foreach (var branch in branches_result.Data)
                    {
                        if (branch_no_list.Length > 0)
                            branch_no_list += ",";

                        branch_no_list += branch.branch_no;
                    }

                    // When no branches match the routes, the list becomes ",", which splits into
                    // two empty entries and yields IN ('',''), so the branch filter stays in place
                    // rather than being dropped.
                    if (branches_result.Data.Count == 0)
                        branch_no_list = ",";
                }
            }

            if (!string.IsNullOrEmpty(branch_no_list) && branch_no_list != "")
            {
                var arr = branch_no_list.Split(',');
                var list_branch = "";
                foreach (var a in arr)
                {
                    if (list_branch != "")
                    {
                        list_branch += ",";
                    }
                    // Each entry is quoted on its own, so "A,B" becomes 'A','B'.
                    list_branch += "'" + SqlText(a) + "'";
                }
                sql += string.Format(" AND  branch_no IN ( {0} )  ", list_branch);
            }

            if (!string.IsNullOrEmpty(search))
            {
                // Here search must equal the pick number exactly, while getItems uses it as a
                // substring match on the item number.
                sql += string.Format(" AND  ( PICK_NO = '{0}' ) ", SqlText(search));
            }

            var branch_result = DataService.GetDataForSql<List<TaPickBranch>>(dbHelper, sql); //查询拣货分配表

            if (branch_result.Result)
            {
                // Items are loaded once and matched to each row in memory by branch number.
                var items = getItems();
                var branch_result2 = new List<TaPickBranch>();
                foreach (var branch in branch_result.Data)
                {
                    branch.ItemBranch = items.Where(a => a.branch_no == branch.Branch_no).ToArray(); //查询出商品信息
                    if (branch.ItemBranch.Count() == 0)
                    {
                        branch_result2.Add(branch);
                    }
                }

                // Removing each item-less row and adding it again moves it to the end, keeping the
                // item-less rows in their original order.
                foreach (var branch in branch_result2)
                {
                    branch_result.Data.Remove(branch);
                    branch_result.Data.Add(branch);
                }
            }

            var json = JsonConvert.SerializeObject(branch_result);
            if (branch_result.Result)
            {
                // The replacement runs on the whole serialized text, and only for a successful
                // result.
                json = json.Replace("<from>", "<to>");
            }
            return json;
        }

        /// <summary>
        /// 查询有拣码盘点的商品
        /// </summary> 
        public List<TaPickItemBranch> getItems()
        {
            // Uses the same branch_no, search and branch_no_list values as Execute, so it must run
            // after Execute has resolved the branch list.
            var sql1 = "";
            sql1 += " SELECT  i.item_no AS ITEM_NO, i.item_name AS ITEM_NAME, i.item_id AS ITEM_ID, i.branch_no AS branch_no ";
            sql1 += " FROM ta_pick_item AS i ";
            sql1 += string.Format(" WHERE   i.delete_flag = 'N'   AND i.branch_no = '{0}'", SqlText(branch_no)); //org_no
            if (!string.IsNullOrEmpty(search))
            {
                sql1 += string.Format(" AND ( i.item_no LIKE '%{0}%' )", SqlText(search));
            }
            if (!string.IsNullOrEmpty(branch_no_list) && branch_no_list != "")
            {
                var arr = branch_no_list.Split(',');
                var list_branch = "";
                foreach (var a in arr)
                {
                    if (list_branch != "")
                    {
                        list_branch += ",";
                    }
                    list_branch += "'" + SqlText(a) + "'";
                }
                sql1 += string.Format(" AND  i.branch_no IN  ({0})", list_branch);
            }

            sql1 += " ORDER BY  i.item_no ";


            var items_result = DataService.GetDataForSql<List<TaPickItemBranch>>(dbHelper, sql1);
            if (items_result.Result)
            {
                return items_result.Data;
            }
            // A failed query gives an empty list, so every row in Execute gets no items and is
            // moved to the end.
            return new List<TaPickItemBranch>();
        }

        public string RequestName()
        {
            return "ta_pick_branch_query";
        }

        /// <summary>
        /// Doubles single quotes so a value stays inside its quoted SQL literal, so O'K becomes
        /// O''K; null is returned as null, and string.Format writes it as empty text.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
