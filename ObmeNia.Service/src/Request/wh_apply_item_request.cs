/*
 * Builds a paged query over item purchase applications, filtered by approval state, branch and
 * search text, then adds purchased quantity, pending quantity and per-branch rows to each returned
 * item before returning JSON. Execute assembles the FROM, WHERE, join, GROUP BY and ORDER BY
 * fragments and passes them to DataService.GetDataForSql. The approve value picks which join,
 * leading columns, grouping and ordering are used. After the page returns, each item runs two
 * scalar queries. A single OR-joined filter then fetches branch rows for the whole page, and those
 * rows are matched back to items by item number, plus approve date when approved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Globals.Result;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Models;
using ObmeNia.Service.Utility;

namespace ObmeNia.Service.Request
{
  public class wh_apply_item_request : base_achieve_request, IRequest
  {
    public string approve { get; set; }
    public string search { get; set; }
    public string branch_no { get; set; }

    public string Execute()
    {
      string sql = @" s_item_apply_pur AS s
                      LEFT JOIN (SELECT item_no, GROUP_CONCAT(attach_url) as attach FROM s_item_attachment WHERE status = 'Y' GROUP BY item_no) AS a ON a.item_no = s.item_no
                      INNER JOIN (select item_no,po_no from po_apply_branch where status = 'Y' GROUP BY item_no) as apb on apb.item_no = s.item_no
                    ";
      // Lower-casing lets "Approved" or "WAIT" match the comparisons below. Any other value adds
      // no approval condition, so only active rows are filtered.
      approve = approve.ToLower();
      string whereSql = @" WHERE s.status = 'Y'  ";
      if (approve == "approved")
      {
        whereSql += @" AND s.approve_qty > 0 ";
      }
      if (approve == "wait")
      {
        whereSql += @" AND s.approve_qty <= 0 ";
      }
      if (!string.IsNullOrEmpty(branch_no))
      {
        // Quotes and backslashes in branch_no are doubled before the value is placed inside the
        // quoted literal.
        whereSql += string.Format(@" AND apb.branch_no = '{0}' ", EscapeSql(this.branch_no));
      }
      if (!string.IsNullOrEmpty(search))
      {
        // The same escaped text fills both {0} slots, so a row matches when either the item number
        // or the item name contains it.
        whereSql += string.Format(@" AND (s.item_no LIKE '%{0}%' OR s.item_name LIKE '%{0}%'  )", EscapeSql(search));
      }

      string orderBy = "";
      if (approve == "approved")
      {
        orderBy = @" A.approve_date DESC, s.item_no ";
      }
      if (approve == "wait")
      {
        orderBy = @" s.seq ";
      }

      string columns;
      // In wait mode approve_date and seq are read unqualified, while other modes take the date
      // from derived table A.
      if (approve == "wait")
      {
        columns = @"approve_date,seq,";
      }
      else
      {
        columns = @" A.approve_date,  ";
      }
      columns += "item_no,item_name,unit,level1,level1_name,level2,level2_name,level3,level3_name,apply_qty,approve_qty,attach,retailPrice,stMonth,st1Days,st1SToday,st2Days,st2SToday,st3Days,stSaleToday,stAccToday,stEndToday,packQty,supplier_desc,member_price,sales_category,remark,poNo";

      string expendTab = "";
      if (approve == "wait")
      {
        expendTab = @"
              LEFT JOIN po_apply_head AS h
              ON (h.status = 'Y' AND h.approve_date = s.approve_date)";
      }
      if (approve == "approved")
      {
        // Derived table A gives each item its latest approve_date, counting only items that have
        // an active po_apply_item row.
        expendTab = @"
              LEFT JOIN (
                             SELECT s.item_no
                                  , MAX(approve_date) AS approve_date
                             FROM s_item_apply_pur AS s
                             INNER JOIN po_apply_item AS i
                             ON i.item_no = s.item_no AND i.status = 'Y'
                             GROUP BY s.item_no
                        ) AS A
              ON A.item_no = s.item_no";
      }

      string groupBy = @" s.item_no ";
      if (approve == "approved")
      {
        groupBy = @" s.item_no, A.approve_date ";
      }
      if (approve == "wait")
      {
        groupBy = @" s.item_no, s.seq ";
      }

      try
      {
        // columns contains no '&', so this yields a one-element array holding the whole
        // comma-separated list.
        string[] column = columns.Split('&');
        int pageSize = this.pageSize;
        int page = this.page;

        TigerResult<List<WhApplyItem>> items = DataService.GetDataForSql<List<WhApplyItem>>(dbHelper, sql, whereSql, expendTab, groupBy, orderBy, column, pageSize, page);
        // On a failed query, the serialized result object is logged and returned unchanged to the
        // caller.
        if (!items.Result)
        {
          string error = Newtonsoft.Json.JsonConvert.SerializeObject(items);
          ObmeNia.Service.Tool.Logs.Debug(RequestName(), error);
          return error;
        }
        List<WhApplyItem> list = items.Data;
        string itemWhere = @" WHERE (";
        // Every item on the page costs two extra scalar queries, one for each quantity.
        foreach (WhApplyItem item in list)
        {
          item.already_purch_qty = AlreadyPurchQty(item.item_no);
          item.wait_purch_qty = WaitPurchQty(item.item_no);
          string branch = "";
          if (approve == "approved")
          {
            // In approved mode, branch rows are restricted to the approve date this item came back
            // with.
            branch = @" AND s.approve_date = '" + EscapeSql(item.approve_date) + "'";
          }
          itemWhere += string.Format(@" (s.item_no = '{0}'{1}) OR", EscapeSql(item.item_no), branch);
        }
        // " WHERE (" is 8 characters, so passing this check means at least one item clause was
        // appended. An empty page skips the branch lookup entirely.
        if (itemWhere.Length > 10)
        {
          // "1 = 0)" absorbs the trailing OR and closes the parenthesis. For one item A1 this
          // gives " WHERE ( (s.item_no = 'A1') OR 1 = 0) ".
          List<WhApplyBranch> whApplyBranch = GetWhApplyBranch(itemWhere + @" 1 = 0) ", approve);
          foreach (WhApplyItem item in list)
          {
            if (approve == "approved")
            {
              // Matching on both keys keeps rows from another approve date of the same item out of
              // this item's array.
              item.ApplyBranch = whApplyBranch.Where(a => a.item_no == item.item_no && a.approve_date == item.approve_date).ToArray();
            }
            else
            {
              item.ApplyBranch = whApplyBranch.Where(a => a.item_no == item.item_no).ToArray();
            }
          }
        }
        string result = Newtonsoft.Json.JsonConvert.SerializeObject(items);
        if (items.Result)
        {
          // The literal token is swapped in the serialized text only when the query succeeded.
          result = result.Replace(@"<item_list>", "{");
        }
        return result;
      }
      catch (Exception ex)
      {
        ObmeNia.Service.Tool.Logs.Error(RequestName(), ex.Message);
        // The error JSON is built by hand with Code 500, and the exception message is inserted
        // verbatim.
        return @"{ ""Result"" : false, " + string.Format(@"""Message"" : ""{0}""", ex.Message) + @", ""Code"" : 500 }";
      }
    }

    /// <summary>
    /// 获取所有的分店的采购情况
    /// </summary>
    private List<WhApplyBranch> GetWhApplyBranch(string whereSql, string approve) {
      string sql = @" s_item_apply_pur AS s
                      INNER JOIN po_apply_item AS f
                      ON (f.status = 'Y' AND s.item_no = f.item_no)
                      LEFT JOIN po_apply_head AS h   
                      ON (h.status = 'Y' AND s.approve_date = h.approve_date)
                      LEFT JOIN po_apply_branch AS b
                      ON (b.status = 'Y' AND s.item_no = b.item_no AND h.po_no = b.po_no) 
                     ";
      // The condition is appended after the closing parenthesis, so it applies to every item in
      // the OR group.
      if (approve == "wait")
      {
        whereSql += @" AND s.approve_qty <= 0 ";
      }
      if (approve == "approved")
      {
        whereSql += " AND s.approve_date = f.approve_date" ;
      }
      string orderBy = @" f.branch_no ";
      string column = @"item_no,distr_qty:distrQty,qty,branch_no:branchNo,branch_name:branchName,approve_date:approveDate";
      int pageSize = 0;
      int page = 0;
      Globals.Result.TigerResult<List<WhApplyBranch>> data = DataService.GetDataForSql<List<WhApplyBranch>>(dbHelper, sql, whereSql, "", "", orderBy, column.Split('&'), pageSize, page);
      return data.Data;
    }

    /// <summary>
    /// 获取商品的待采购数量
    /// </summary>
    private decimal WaitPurchQty(string itemno) {
      // The query subtracts summed stock from summed distribution. For distr_qty 50 and
      // accenter_qty 20 it gives 30. If either sum is NULL, the difference is NULL.
      string sql = string.Format(@" SELECT( b.distr_qty - a.qty ) AS qty
                       FROM (
                              SELECT SUM(accenter_qty) AS qty FROM b_stock 
                              WHERE item_no = '{0}'
                            ) AS a
                     JOIN(
                              SELECT SUM(distr_qty) AS distr_qty FROM po_apply_item
                              WHERE status = 'Y' AND item_no = '{0}'
                          ) AS b;", EscapeSql(itemno));

      Globals.Result.TigerResult<object> data = DataService.ExecuteScalar(dbHelper, sql, new System.Data.SqlClient.SqlParameter[0]);

      if (data.Result)
      {
        // Both a null result and DBNull fall through to 0, which covers a NULL difference or no
        // matching rows.
        if (data.Data != null && !(data.Data is DBNull))
        {
          return (decimal)data.Data;
        }
      }
      return 0.0M;
    }

    /// <summary>
    /// 获取商品的已采购数量
    /// </summary>
    private decimal AlreadyPurchQty(string itemno) {
      string sql = string.Format(@" SELECT SUM(qty) AS qty
                                    FROM po_apply_item
                                    WHERE status = 'Y' AND item_no = '{0}'", EscapeSql(itemno));
      Globals.Result.TigerResult<object> data = DataService.ExecuteScalar(dbHelper, sql, new System.Data.SqlClient.SqlParameter[0]);

      if (data.Result)
      {
        if (data.Data != null && !(data.Data is DBNull))
        {
          // SUM over no matching rows yields NULL, which is reported as 0 below.
          return (decimal)data.Data;
        }
      }
      return 0.0M;
    }

    public string RequestName()
    {
      return "采购申请单商品详情查询";
    }

    private static string EscapeSql(string value)
    {
      if (value == null)
      {
        return null;
      }
      // Backslashes are doubled first, so the backslashes added for quotes are not doubled again.
      // For example, O'Neil becomes O''Neil and a\b becomes a\\b.
      return value.Replace(@"\", @"\\").Replace("'", "''");
    }
  }
}
