/*
 * Looks up goods rows from gds_item for one branch and returns them as a JSON string, applying
 * optional filters for item numbers, category, supplier, sale state, the user's class and a
 * free-text search. Execute is the entry point: it may flag a code-style search, runs Realize, and
 * runs Realize again without the flag when the first pass finds nothing. Realize builds the two
 * WHERE fragments and hands them, with the page settings, to DataService.GetDataForSql. When the
 * search text is a 13- or 18-character scale barcode with the configured prefix, GetFreshSetting
 * and GetFreshItemPrice decode it into an item number plus a quantity used to filter GRP_QTY.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Globals.Result;
using Newtonsoft.Json;
using System.Data.SqlClient;
using ObmeNia.Service.Utility;

using ObmeNia.Service.InterFace;
namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 商品查询
    /// </summary>
    public class q_item_request : base_achieve_request,IRequest
    {
        /// <summary>
        /// Set by Execute for a 13-character search starting with "0"; while true, Realize matches
        /// the search against code and barcode columns instead of item_name, and Execute clears it
        /// before its retry.
        /// </summary>
        private bool Updated;
        /// <summary>
        /// 品號
        /// </summary>
        public string item_no { get; set; }
        /// <summary>
        /// 查詢關鍵字
        /// </summary>
        public string search { get; set; }
        /// <summary>
        /// 分店
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 是否精準查詢 0不是 1是
        /// </summary>
        public string accurate { get; set; }
        /// <summary>
        /// 品號,用,隔開
        /// </summary>
        public string item_nos{get;set;}
        public string sub_no { get; set; }
        public string class_no { get; set; }
        public string sup_no { get; set; }
        /// <summary>
        /// 0,全部資料 1,停售 2營運中
        /// </summary>
        public int display_flag { get; set; }
        /// <summary>
        /// The search value can be rewritten by the first Realize pass (see the fresh-barcode
        /// branch), so a retry works on the shortened text.
        /// </summary>
        public string Execute()
        {
            TigerResult<List<item_result>> result = new TigerResult<List<item_result>>();
            try
            {
                // This specific item_no value is treated the same as no item filter.
                if (this.item_no == "-14576")
                {
                    this.item_no = "";
                }

                // The flag is only raised when accurate is not "0", because with "0" Realize
                // already does code matching.
                if (!string.IsNullOrEmpty(search) && accurate != "0")
                {
                    if (search.StartsWith("0") && search.Length == 13)
                    {
                        Updated = true;
                    }
                }

                result = Realize<List<item_result>>();

                // The retry only happens for a successful empty result with the flag set; with the
                // flag cleared, the second pass searches item_name instead, e.g. "0123456789012"
                // first against item_no+barCode+BarCodeList, then against item_name.
                if (result.Result && result.Data.Count == 0 && Updated)
                {
                    Updated = false;
                    result = Realize<List<item_result>>();
                }
                return JsonConvert.SerializeObject(result);
            }
            catch (Exception e)
            {
                ObmeNia.Service.Tool.Logs.Error("--查询商品错误", string.Format("查询条件:item_no-{0},search-{1},branch_no-{2},item_nos-{3},sub_no-{4},class_no-{5}", this.item_no, search, branch_no, this.item_nos, sub_no, class_no));
                ObmeNia.Service.Tool.Logs.Error("--查询商品错误", e.ToString());


                // Returns a hand-built JSON object with Result false and the exception text inside
                // Msg, so callers get the same Result/Msg shape as a failed TigerResult.
                return "{\"Result\":false,\"Msg\":\"" + string.Format("条件{0}查询商品错误", e.ToString()) + "\"}";
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a single-quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null is returned unchanged.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// type "1" loads a List&lt;item_result&gt;, any other value a DataTable; the result is
        /// cast to TigerResult&lt;T&gt;, so T has to match the chosen type.
        /// </summary>
        internal TigerResult<T> Realize<T>(string type = "1")
        {
            // strWhere and strWhere1 are passed separately to GetDataForSql: this one carries the
            // branch and the optional GRP_QTY condition, strWhere1 carries every other filter.
            string strWhere = string.Format(@" and branch_no ='{0}' ", SqlEscape(branch_no));

            string strFresh = string.Empty;
            if (!string.IsNullOrEmpty(search))
            {
                if (search.Length == 13 || search.Length == 18)
                {
                    PosPluFreshInfo FreshSetting = GetFreshSetting();
                    if (FreshSetting != null
                        && !string.IsNullOrEmpty(FreshSetting.PosPluFreshNO)
                        && search.Length > FreshSetting.PosPluFreshNO.Length
                        && search.Substring(0, FreshSetting.PosPluFreshNO.Length) == FreshSetting.PosPluFreshNO)
                    {
                        // Takes the characters after the prefix up to position 7. Example: prefix
                        // "2", search "2123456012345" gives filter_help "123456", which is then
                        // used as the item_no.
                        string filter_help = search.Substring(FreshSetting.PosPluFreshNO.Length, 7 - FreshSetting.PosPluFreshNO.Length);
                        string sql3 = string.Format(@"
select GRP_QTY from gds_grp where item_no = @item_no and  group_no = 0
");
                        // The item number goes in as a SqlParameter; the scalar is the GRP_QTY of
                        // that item's group 0 row in gds_grp.
                        TigerResult<object> result2 = ObmeNia.Service.Utility.DataService.ExecuteScalar(dbHelper, sql3
                            , new SqlParameter[] { (SqlParameter)ObmeNia.Service.Utility.Utility.CreateDbParameter("item_no", filter_help) });

                        decimal decGRP_QTY =0;
                        if (result2.Result)
                        {
                            decGRP_QTY = decimal.Parse(result2.Data.ToString());
                       
                            decimal realQty = 0, realPrice = 0, realAmount = 0;
                            bool requiredRefreshPrice=false;
                            // weightFlag is always true here, so quantities are divided by the
                            // decimal scale or by 1000 rather than taken raw.
                            GetFreshItemPrice(FreshSetting, search, true, ref realQty, ref realPrice, ref realAmount,ref requiredRefreshPrice);
                            // From here on the search text is the extracted item number, both for
                            // the filters below and for any retry from Execute.
                            search = filter_help;
                            // realQty stays -1 when the barcode encodes only an amount (13
                            // characters, type f2); the quantity is then amount divided by
                            // GRP_QTY, e.g. 25.00 / 5 = 5.
                            if (realQty == -1&&realAmount>0)
                            {
                                realQty =  realAmount/ decGRP_QTY;
                                strFresh = string.Format(@" and GRP_QTY ={0} ", realQty);
                            }
                            else if (realQty > -1)
                            {
                                strFresh = string.Format(@" and GRP_QTY ={0} ", realQty);
                            }
                        }
                    }
                }
            }

            strWhere = strWhere + strFresh;
            // Base condition applied to every query; the remaining filters are appended to it with
            // "and".
            string strWhere1 = " (StockState = 0 or StockQty = 1 ) ";
            // Only display_flag 2 adds a condition; 0 and 1 leave the sale state unfiltered.
            if (display_flag == 2)
            {
                strWhere1 = strWhere1 + @" and SOPActive='Y' ";
            }

            if (!string.IsNullOrEmpty(item_no))
            {
                strWhere1 = strWhere1 + string.Format(@" and item_no ='{0}' ", SqlEscape(item_no));
            }

            // When the user has a class, items match if any of the four class columns equals it.
            string cls = ObmeNia.Service.Utility.Utility.GetClsforUser(dbHelper, serial_no, oper_id, false);
            if (!string.IsNullOrEmpty(cls))
            {
                strWhere1 = strWhere1 + string.Format(@" and (cls1='{0}' or cls2='{0}' or cls3='{0}' or cls4='{0}') ", SqlEscape(cls));
            }

            if (!string.IsNullOrEmpty(class_no))
            {
                strWhere1 = strWhere1 + string.Format(@" and class_no = '{0}' ", SqlEscape(class_no));
            }

            if (!string.IsNullOrEmpty(sub_no))
            {
                strWhere1 = strWhere1 + string.Format(@" and sub_no = '{0}' ", SqlEscape(sub_no));
            }

            if (!string.IsNullOrEmpty(sup_no))
            {
                strWhere1 = strWhere1 + string.Format(@" and sup_no = '{0}'", SqlEscape(sup_no));
            }

            if (!string.IsNullOrEmpty(item_nos))
            {
                string item_nos2 = string.Empty;
                // Builds an OR chain, e.g. "A01,B02" becomes (item_no = 'A01' or item_no = 'B02');
                // an empty segment yields item_no = ''.
                foreach (string s in item_nos.Split(','))
                {
                    if(!string.IsNullOrEmpty(item_nos2))
                        item_nos2 = item_nos2 + " or ";
                    item_nos2 = item_nos2 + "item_no = '" + SqlEscape(s) + "'" ;
                }

                strWhere1 = strWhere1 + string.Format(@" and ({0})", item_nos2);
            }

            if (!string.IsNullOrEmpty(search))
            {
                // Code-style matching applies when accurate is "0" or the Updated flag is set;
                // otherwise the text is matched against item_name.
                if (accurate == "0"|| Updated)
                {
                    if (search.Length != 6)
                    {
                        strWhere1 = strWhere1 + string.Format(@" and item_no+barCode+BarCodeList like '%{0}%' ", SqlEscape(search.Trim()));
                    }

                    // A six-character search is matched against the pinyin columns instead of the
                    // code columns.
                    if (search.Length == 6)
                    {
                        strWhere1 = strWhere1 + string.Format(@" and simple_pin+pinYinNO like '%{0}%' ", SqlEscape(search.Trim()));
                    }
                }
                else
                {
                    strWhere1 = strWhere1 + string.Format(@" and item_name like '%{0}%' ", SqlEscape(search.Trim()));
                }
            }

            string cols = "*";
            string tbnm = " gds_item ";
            string group = "";
            string order = " order by colthere ";
            object o = null;
            if (type == "1")
            {
                o = DataService.GetDataForSql<List<item_result>>(dbHelper, strWhere, strWhere1, group, order, tbnm, cols.Split('&'),
                    pageSize, page);
            }
            else
            {

                o = DataService.GetDataForSql<DataTable>(dbHelper, strWhere, strWhere1, group, order, tbnm, cols.Split('&'),
                    pageSize, page);
            }
            // When GetDataForSql returns null, an empty TigerResult is returned and the pieces of
            // the query are logged.
            if (o == null)
            {
                o = new TigerResult<T>();
                ObmeNia.Service.Tool.Logs.Error("strWhere", strWhere);
                ObmeNia.Service.Tool.Logs.Error("strWhere1", strWhere1);
                ObmeNia.Service.Tool.Logs.Error("group", group);
                ObmeNia.Service.Tool.Logs.Error("order", order);
            }
            return o as TigerResult<T>;
        }

        public string RequestName()
        {
            return "q_item";
        }

        /// <summary>
        /// Reads the four scale-barcode settings from sys_config; returns null when the prefix
        /// setting is missing or empty, or when any step throws, including a non-numeric
        /// posPluFreshAMT.
        /// </summary>
        private PosPluFreshInfo GetFreshSetting()
        {
            string code = null;
            try
            {
                PosPluFreshInfo info = new PosPluFreshInfo();
                var getSetting = DataService.GetDataForSql<DataTable>(this.dbHelper, @"select code, isnull(value1,'') value1,isnull(value2,'') value2 from sys_config where code in ('posPluFreshNO', 'posPluFreshAMT', 'posPluFreshType', 'posPluFreshType18')");

                if (getSetting.Result)
                {
                    foreach (DataRow row2 in getSetting.Data.Rows)
                    {
                        // Codes are lowercased before matching, so the case of code in sys_config
                        // does not matter.
                        switch ((code = row2["code"].ToString().ToLower()))
                        {
                            case "posplufreshno":
                                {
                                    info.PosPluFreshNO = row2["value1"].ToString().Trim();
                                    break;
                                }
                            case "posplufreshamt":
                                {
                                    // posPluFreshAMT is the number of decimal places used to scale
                                    // encoded amounts.
                                    info.PosPluFreshAMT = int.Parse(row2["value1"].ToString().Trim());
                                    break;
                                }
                            case "posplufreshtype":
                                {
                                    info.PosPluFreshType = row2["value1"].ToString().Trim();
                                    break;
                                }
                            case "posplufreshtype18":
                                {
                                    info.PosPluFreshType18 = row2["value1"].ToString().Trim();
                                    break;
                                }
                        }
                    }
                }
                if (string.IsNullOrEmpty(info.PosPluFreshNO))
                {
                    return null;
                }
                else
                {
                    return info;
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }


        /// <param name="realQty">折算数量</param>
        /// <param name="realAmount">实际金额</param>
        public void GetFreshItemPrice(PosPluFreshInfo FreshSetting,string filter, bool weightFlag, ref decimal realQty, ref decimal realPrice, ref decimal realAmount, ref bool requiredRefreshPrice)
        {
            // Decodes the digits of a scale barcode into quantity, amount and unit price; all
            // three start at -1 so a caller can tell which values the barcode format supplied.
            int divVal = 0;
            int priceDivVal = 0;
            int intVal = 0;
            int floatVal = 0;
            string sPosPluFreshType = "";
            realQty = -1;
            realAmount = -1;
            realPrice = -1;
            if (filter.Length == 13)
            {
                // 13 characters: the five digits at positions 7 to 11 are scaled by
                // 10^PosPluFreshAMT, e.g. "01250" with 2 decimals gives 12.50. Type f2 reads them
                // as an amount, any other type as a quantity; realPrice stays -1.
                divVal = (int)Math.Pow(10, FreshSetting.PosPluFreshAMT);
                floatVal = int.Parse(filter.Substring(7, 5));
                if (FreshSetting.PosPluFreshType.Equals("f2"))
                {
                    realAmount = ((decimal)floatVal * 1.0m) / (decimal)divVal;
                }
                else
                {
                    realQty = ((decimal)floatVal * 1.0m) / (decimal)(weightFlag ? divVal : 1);
                }
                return;
            }

            // Lengths other than 13 and 18 leave all outputs at -1.
            if (filter.Length != 18)
            {
                return;
            }

            requiredRefreshPrice = false;
            divVal = (int)Math.Pow(10, FreshSetting.PosPluFreshAMT);
            priceDivVal = divVal;
            sPosPluFreshType = FreshSetting.PosPluFreshType18;
            // For 18 characters, type f1 splits positions 7 to 16 into five and five digits; every
            // other type splits them six and four. The final character is not read.
            if (sPosPluFreshType == "f1")
            {
                floatVal = int.Parse(filter.Substring(7, 5));
                intVal = int.Parse(filter.Substring(12, 5));
            }
            else
            {
                floatVal = int.Parse(filter.Substring(7, 6));
                intVal = int.Parse(filter.Substring(13, 4));
            }

            // f1 and f2 read an amount then a weight; f3 reads a unit price then a weight; f4
            // reads a weight then an amount; f5 reads a weight then a unit price. Weights are in
            // thousandths when weightFlag is set.
            if (sPosPluFreshType == "f2")
            {
                realAmount = ((decimal)floatVal * 1.0m) / (decimal)divVal;
                realQty = ((decimal)intVal * 1.0m) / (weightFlag ? 1000 : 1);
            }
            else if (sPosPluFreshType == "f3")
            {
                // Example f3 with 2 decimals: "001250" and "0500" give qty 0.5 and amount 12.50 ×
                // 0.5 = 6.25, so realPrice is 12.5.
                realQty = ((decimal)intVal * 1.0m) / (weightFlag ? 1000 : 1);
                realAmount = (((decimal)floatVal * 1.0m) / (decimal)divVal) * realQty;
            }
            else if (sPosPluFreshType == "f4")
            {
                realQty = ((decimal)floatVal * 1.0m) / (weightFlag ? 1000 : 1);
                realAmount = ((decimal)intVal * 1.0m) / (decimal)priceDivVal;
            }
            else if (sPosPluFreshType == "f5")
            {
                realQty = ((decimal)floatVal * 1.0m) / (weightFlag ? 1000 : 1);
                realAmount = (((decimal)intVal * 1.0m) / (decimal)priceDivVal) * realQty;
            }
            else if (sPosPluFreshType == "f1")
            {
                realAmount = ((decimal)floatVal * 1.0m) / (decimal)divVal;
                realQty = ((decimal)intVal * 1.0m) / (weightFlag ? 1000 : 1);
            }

            // With any other type both values stay -1 and realPrice comes out as 1.
            realPrice = realAmount / realQty;
            // Rounds the quantity to three decimals by formatting and parsing it back.
            realQty = decimal.Parse(realQty.ToString("0.000"));
        }
    }
}
