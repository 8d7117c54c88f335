/*
 * Answers an item-selection query by building a SQL filter from the request's fields and passing
 * it to a paging data service. Execute first gathers the distinct item numbers for the date range
 * when both dates are given, then Items turns them and the other fields into a where-clause. A 13-
 * or 18-character search that starts with the fresh-goods prefix from GetFreshSetting is cut down
 * to a shorter code before filtering. GetFreshItemPrice decodes quantity, amount and price from
 * such barcodes. Exceptions become a TigerResult with code 100.
 */
using Globals.Result;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Models;
using ObmeNia.Service.Resource;
using ObmeNia.Service.Tool;
using Ixdenex.DataAccessEx;

namespace ObmeNia.Service.Request
{
    public class select_item_request : base_achieve_request, IRequest
    {
        /// <summary>
        /// 开始日期
        /// </summary>
        public string start_date { get; set; }

        /// <summary>
        /// 结束日期
        /// </summary>
        public string end_date { get; set; }

        /// <summary>
        /// 类别编码
        /// </summary>
        public string class_no { get; set; }

        /// <summary>
        /// 查询条件
        /// </summary>
        public string search { get; set; }

        /// <summary>
        /// 组织编码
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 来源
        /// </summary>
        public string source { get; set; }

        /// <summary>
        /// 供应商编码
        /// </summary>
        public string sup_no { get; set; }

        /// <summary>
        /// 执行
        /// </summary>
        /// <returns></returns>
        public string Execute()
        {
            // Stays empty when either date is missing; Items reads an empty list as "no items"
            // only when both dates are set.
            List<string> itemNoList = new List<string>();
            try
            {
                // Both dates must be present; with only one, no date filter is applied at all.
                if (!string.IsNullOrEmpty(start_date) && !string.IsNullOrEmpty(end_date))
                {
                    DateTime start_datetime;
                    if (!DateTime.TryParse(start_date, out start_datetime))
                    {
                        return JsonTools.SerializeObject(new TigerResult(false, 100, TigerResource.wrong_time_format));
                    }
                    DateTime end_datetime;
                    if (!DateTime.TryParse(end_date, out end_datetime))
                    {
                        return JsonTools.SerializeObject(new TigerResult(false, 100, TigerResource.wrong_time_format));
                    }
                    // The end is pushed to one millisecond before the next midnight, so rows from
                    // anywhere in the end day are included.
                    foreach (DataRow row in Utility.Utility.LatelyPurItems(dbHelper, start_datetime, end_datetime.AddDays(1).AddMilliseconds(-1),
                        class_no, branch_no, search, true).Rows)
                    {
                        string item_no = row["item_no"].ToString();
                        // A row may repeat an item number, so only its first occurrence is kept.
                        if (!itemNoList.Contains(item_no))
                        {
                            itemNoList.Add(item_no);
                        }
                    }
                }
                // If Items returns null because the data service failed, Newtonsoft serializes it
                // as the text null.
                return JsonConvert.SerializeObject(Items(class_no, itemNoList));
            }
            catch (Exception e)
            {
                // The exception message is both logged and returned to the caller.
                Logs.Error(TigerResource.select_item_request_error, e.Message);
                return JsonTools.SerializeObject(new TigerResult(false, 100, e.Message));
            }
        }

        /// <summary>
        /// Builds the where-clause piece by piece from the request fields and the date-range item
        /// list, then runs one paged query.
        /// </summary>
        private TigerResult<List<BaItem>> Items(string class_no, List<string> itemNoList)
        {
            // Trimmed so that the prefix length used in the left() test matches the code's real
            // length.
            class_no = class_no == null ? null : class_no.Trim();

            List<BaItem> items = new List<BaItem>();

            // The branch is escaped before being formatted into the table text; the temp-table
            // part is appended after the barcode check, which may swap it.
            string _sac_table1 = string.Format(GlobalValue.SAC_TABLE_1, SqlText(branch_no));
            string temp_table1 = GlobalValue.TEMP_TABLE_1;

            if (!string.IsNullOrEmpty(search))
            {
                // Only these two lengths are treated as possible fresh-goods barcodes.
                if (search.Length == 13 || search.Length == 18)
                {
                    PosPluFreshInfo FreshSetting = GetFreshSetting();

                    if (FreshSetting != null && !string.IsNullOrEmpty(FreshSetting.PosPluFreshNO))
                    {
                        // With prefix "2" and search "2123456012345", CSearch is Substring(1, 6) =
                        // "123456". A prefix longer than 7 makes the length negative, so Substring
                        // throws and Execute returns the error.
                        if (search.Length > FreshSetting.PosPluFreshNO.Length && search.Substring(0, FreshSetting.PosPluFreshNO.Length) == FreshSetting.PosPluFreshNO)
                        {
                            string CSearch = search.Substring(FreshSetting.PosPluFreshNO.Length, 7 - FreshSetting.PosPluFreshNO.Length);
                            // The full barcode and the cut code both go into the second temp
                            // table. Search is then replaced so the text filters below match the
                            // code, not the barcode.
                            temp_table1 = string.Format(GlobalValue.TEMP_TABLE_2, SqlText(search), SqlText(CSearch));
                            search = CSearch;
                        }
                    }
                }
            }

            _sac_table1 += temp_table1;


            // Starts with "or", so it is joined to the status=1 test. An item also qualifies if it
            // is in the branch's PLU list, in tAIEItem, or in the fixed active group.
            string _table1 = $@" or(
                  a.{d_p_a_dt.item_no} in ( select {sac_sys_posplu.item_plu} from {table.sac_sys_posplu} where {sac_sys_posplu.branch_no}='{SqlText(branch_no)}')
                  or  a.{d_p_a_dt.item_no} in (select {tAIEITEM.Item_no} from {table.tAIEItem})
                 or a.{d_p_a_dt.item_no} in(select {tBaGrpDtl.item_Code} from {table.tBaGrpDtl} where {tBaGrpDtl.grp_id}='合作商品' and {tBaGrpDtl.status}=1)
               )";

            string filter = $@"where
                  a.{d_p_a_dt.status}=1 
                 {_table1} ";


            if (!string.IsNullOrEmpty(search))
            {
                // Exact match on item number, substring match on PLU, full name, spec and buy
                // barcode; every value is quote-escaped.
                filter += $@" and ({d_p_a_dt.item_no}= '{SqlText(search)}' or {d_p_a_dt.item_plu} like '%{SqlText(search)}%' or
                        {d_p_a_dt.item_full_name} like  '%{SqlText(search)}%' or {d_p_a_dt.item_spec} like '%{SqlText(search)}%' or
                       {d_p_a_dt.buy_barcode} like '%{SqlText(search)}%')";
            }
            if (!string.IsNullOrEmpty(sup_no))
            {
                filter += $@" and  a.{d_p_a_dt.sup_no} = '{SqlText(sup_no)}' ";
            }

            if (!string.IsNullOrEmpty(start_date) && !string.IsNullOrEmpty(end_date))
            {
                // A date range that produced no items returns an empty success result without
                // querying, rather than returning all items.
                if (itemNoList.Count > 0)
                {
                    string itemNo = "'{0}'";
                    List<string> newList = new List<string>();
                    foreach (string item in itemNoList)
                    {
                        string temp = string.Format(itemNo, SqlText(item));
                        if (!newList.Contains(temp))
                        {
                            newList.Add(temp);
                        }
                    }
                    // Produces an IN list of quoted numbers, for example in('A1','B2').
                    filter += string.Format(@" and a.{0}   in({1})", d_p_a_dt.item_no, string.Join(",", newList.ToArray()).TrimEnd('，'));
                }
                else
                {
                    return new TigerResult<List<BaItem>>(items);
                }
            }

            if (source == "single")
            {
                // For source "single", rows are limited to the request's branch through alias h.
                filter += " and h.branch_no='" + SqlText(branch_no) + "'";
            }

            if (!string.IsNullOrEmpty(class_no))
            {
                if (class_no == "POS")
                {
                    // Class "POS" filters by the operator id from the base type instead of by
                    // class.
                    filter += string.Format(@" and a.oper_id='{0}'", SqlText(Convert.ToString(oper_id)));
                }
                else
                {
                    // Prefix match on the class tree: class_no "01" gives left(n.class_no,2)='01',
                    // so every subclass starting with 01 matches.
                    filter += string.Format(@" and left(n.class_no,{0})='{1}'", class_no.Length, SqlText(class_no));
                }
            }
            string select = @"a.item_no,SUM(l.att_num) att_num";
            string from = " d_m_att l left join d_m_attr_dtl m on l.attr_detail_id=m.attr_detail_id and m.status= l.status ";
            string join_type = "";
            string on = @"  d_p_a_dt a on a.item_no=l.item_no ";
            // The from text holds no comma, so Split yields one element. pageSize and page come
            // from the base type.
            object result = Utility.DataService.GetDataForSql<List<BaItem>>(dbHelper, _sac_table1, filter, join_type, on, select, from.Split(','), pageSize, page);
            TigerResult<List<BaItem>> t = (TigerResult<List<BaItem>>)result;
            if (!t.Result)
            {
                // A failed query yields null, not the failed result.
                return null;
            }
            return t;
        }
        public string RequestName()
        {
            return "select_item_request";
        }
        /// <summary>
        /// Reads the fresh-barcode settings from poscontrol. It returns null when the query fails,
        /// when no prefix is set, or when any step throws, for example a non-numeric
        /// posplufreshamt.
        /// </summary>
        private PosPluFreshInfo GetFreshSetting()
        {
            try
            {
                PosPluFreshInfo FreshSetting = new PosPluFreshInfo();
                var sysSettings = Utility.DataService.GetDataForSql<DataTable>(dbHelper, @"select t.val,t.code from  poscontrol t
                                where t.code in('posplufreshno','posplufreshamt','posplufreshtype','PosPluFreshType18')");
                if (sysSettings.Result)
                {
                    foreach (DataRow row in sysSettings.Data.Rows)
                    {
                        // Lower-cased so that the stored code PosPluFreshType18 matches the
                        // lower-case case label.
                        string code = row["code"].ToString().ToLower();
                        switch (code)
                        {
                            case "posplufreshno": FreshSetting.PosPluFreshNO = row["val"].ToString().Trim(); break;
                            case "posplufreshamt": FreshSetting.PosPluFreshAMT = int.Parse(row["val"].ToString().Trim()); break;
                            case "posplufreshtype": FreshSetting.PosPluFreshType = row["val"].ToString().Trim(); break;
                            case "posplufreshtype18": FreshSetting.PosPluFreshType18 = row["val"].ToString().Trim(); break;
                        }
                    }
                }

                if (String.IsNullOrEmpty(FreshSetting.PosPluFreshNO))
                    return null;

                return FreshSetting;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// All outputs start at -1, so an unrecognized length or type leaves them at -1.
        /// requiredRefreshPrice is only written for 18-digit codes.
        /// </summary>
        public void GetFreshItemPrice(PosPluFreshInfo FreshSetting, string filter, bool weightFlag, ref decimal realQty, ref decimal realPrice, ref decimal realAmount, ref bool requiredRefreshPrice)
        {
            realQty = decimal.MinusOne;
            realAmount = decimal.MinusOne;
            realPrice = decimal.MinusOne;
            if (filter.Length == 13) //13位条码
            {
                // PosPluFreshAMT is the number of decimals. With 2, the five digits at position 7,
                // "01250", give an amount of 12.50 for type C11000. Otherwise they give a quantity
                // of 12.50 if weighed, or 1250 if not.
                int retailPower = (int)Math.Pow(10, FreshSetting.PosPluFreshAMT);
                string posPluFreshType = FreshSetting.PosPluFreshType;
                int _TempValue = int.Parse(filter.Substring(7, 5));
                if (posPluFreshType.Equals("C11000"))
                {
                    realAmount = _TempValue * 1.0m / retailPower;
                }
                else
                {
                    realQty = _TempValue * 1.0m / (weightFlag ? retailPower : 1);
                }
                return;
            }
            if (filter.Length == 18) //18位条码
            {
                requiredRefreshPrice = false;
                int retailPower = (int)Math.Pow(10, FreshSetting.PosPluFreshAMT);
                string posPluFreshType18 = FreshSetting.PosPluFreshType18;
                int _TempFirst, _TempSecond;
                // Type A splits five and five digits at positions 7 and 12; every other type
                // splits six and four at positions 7 and 13.
                if (posPluFreshType18 != "A")
                {
                    _TempFirst = int.Parse(filter.Substring(7, 6));
                    _TempSecond = int.Parse(filter.Substring(13, 4));
                }
                else
                {
                    _TempFirst = int.Parse(filter.Substring(7, 5));
                    _TempSecond = int.Parse(filter.Substring(12, 5));
                }
                switch (posPluFreshType18)
                {
                    case "B":
                        // For B with AMT 2 and weighed, "001250" gives an amount of 12.50 and
                        // "0500" a quantity of 0.5.
                        realAmount = _TempFirst * 1.0m / retailPower;
                        realQty = _TempSecond * 1.0m / (weightFlag ? 1000 : 1);
                        break;
                    case "C":
                        realQty = _TempSecond * 1.0m / (weightFlag ? 1000 : 1);
                        // In C and E the price field is a unit price, so the amount is that price
                        // times the decoded quantity.
                        realAmount = _TempFirst * 1.0m / retailPower * realQty;
                        break;
                    case "D":
                        realQty = _TempFirst * 1.0m / (weightFlag ? 1000 : 1);
                        realAmount = _TempSecond * 1.0m / retailPower;
                        break;
                    case "E":
                        realQty = _TempFirst * 1.0m / (weightFlag ? 1000 : 1);
                        realAmount = _TempSecond * 1.0m / retailPower * realQty;
                        break;
                    case "A":
                        realAmount = _TempFirst * 1.0m / retailPower;
                        realQty = _TempSecond * 1.0m / (weightFlag ? 1000 : 1);
                        break;
                }
                // Price is derived as amount over quantity. A zero quantity throws
                // DivideByZeroException. If no case matched, both values are -1 and the price is
                // 1.
                realPrice = realAmount / realQty;
                // Rounds the quantity to three decimals by formatting and reparsing, both in the
                // current culture.
                realQty = decimal.Parse(realQty.ToString("0.000"));
            }
        }
        /// <summary>
        /// Doubles single quotes so the value can sit inside a SQL string literal; null passes
        /// through.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
