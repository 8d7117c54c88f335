/*
 * Looks up sale items and returns one page of ba_item rows as JSON, after turning a fresh-item
 * barcode into a plain item code plus a sale quantity. Execute drives the work. It calls
 * GetFreshSetting to read the fresh-barcode settings from Pos_FuncSet, then GetFreshItemPrice to
 * pull the weight or amount digits out of the barcode. It then builds a SQL filter from the
 * request fields and the operator's class list. Execute overwrites barcode with the decoded item
 * code, so after a call the property no longer holds the scanned value.
 */
using Globals.Result;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Models;
using ObmeNia.Service.Tool;
using ObmeNia.Service.Utility;

namespace ObmeNia.Service.Request
{
    public class ba_item_request : base_achieve_request, IRequest
    {
        public string item_no { get; set; }
        /// <summary>
        /// Execute trims this value, and replaces it with the decoded item code when the scan is
        /// recognized as a fresh-item barcode.
        /// </summary>
        public string barcode { get; set; }
        public string class_no { get; set; }

        /// <summary>
        /// 精准匹配
        /// </summary>
        public bool accurate { get; set; }


        public string Execute()
        {
            // Becomes the constant sale_qty column on every returned row. It stays 1 unless a
            // fresh barcode yields a quantity or an amount.
            string qtyValue = "1";
            PosPluFreshInfo freshSetting = null;

            #region 处理barcode
            if (!string.IsNullOrEmpty(barcode) && (barcode.Length == 13 || barcode.Length == 18))
            {
                freshSetting = GetFreshSetting();
                if (freshSetting != null && !string.IsNullOrEmpty(freshSetting.PosPluFreshNO)
                    && barcode.Length > freshSetting.PosPluFreshNO.Length
                    && barcode.Substring(0, freshSetting.PosPluFreshNO.Length) == freshSetting.PosPluFreshNO)
                {
                    // The item code runs from the end of the prefix up to index 7. With prefix
                    // "2", barcode 2123456001508 gives Substring(1, 6) = "123456".
                    string pluCode = barcode.Substring(freshSetting.PosPluFreshNO.Length, 7 - freshSetting.PosPluFreshNO.Length);
                    string filterSql = string.Format("select top 1 sale_price from ba_item where barcode=@filter", new object[0]);
                    TigerResult<object> filterResult = DataService.ExecuteScalar(dbHelper, filterSql, new SqlParameter[] { (SqlParameter)Utility.Utility.CreateDbParameter("filter", pluCode) });
                    decimal unitPrice = decimal.Zero;
                    // If no price row is found, barcode keeps its full scanned value and the
                    // quantity stays 1.
                    if (filterResult.Result)
                    {
                        unitPrice = decimal.Parse(filterResult.Data.ToString());
                        decimal pluQty = decimal.Zero;
                        decimal pluPrice = decimal.Zero;
                        decimal pluAmount = decimal.Zero;
                        bool requiredRefresh = false;
                        // weightFlag is true here, so weight digits are scaled down rather than
                        // read as whole units.
                        GetFreshItemPrice(freshSetting, barcode, true, ref pluQty, ref pluPrice, ref pluAmount, ref requiredRefresh);
                        barcode = pluCode;
                        // -1 means the barcode carried no quantity. For amount-only codes the
                        // quantity is derived from the item's price: amount 1.50 at unit price
                        // 3.00 gives 0.5.
                        if (pluQty == decimal.MinusOne && pluAmount > decimal.Zero)
                        {
                            pluQty = pluAmount / unitPrice;
                            qtyValue = string.Format("{0}", pluQty);
                        }
                        else if (pluQty > decimal.MinusOne)
                        {
                            qtyValue = string.Format("{0}", pluQty);
                        }
                    }
                }
            }
            #endregion

            #region 过滤
            // Adds the decoded quantity to each selected row as a literal column.
            string clsFilter = "*, sale_qty = ";
            clsFilter += qtyValue;
            // A constant-true start lets every later condition be appended as " and ...".
            string filter = " 1=1";
            if (!string.IsNullOrEmpty(item_no))
            {
                filter += string.Format(" and item_no like '%{0}%'", item_no.Replace("'", "''"));
            }
            if (!string.IsNullOrEmpty(class_no))
            {
                filter += string.Format(" and item_clsno like '{0}%'", class_no.Replace("'", "''"));
            }
            // The class list returned here is used as the IN list as it stands. An empty result
            // adds no class restriction.
            string userClass = Utility.Utility.GetClsforUser(dbHelper, serial_no, oper_id, false);
            if (!string.IsNullOrEmpty(userClass))
            {
                filter += string.Format(" and item_clsno in ({0})", userClass);
            }
            if (!string.IsNullOrEmpty(barcode))
            {
                barcode = barcode.Trim();
                // With auto-check on, a 4–6 character code matches barcodes ending in it. Any
                // other length is matched exactly. A decoded fresh item code, such as "123456",
                // can take the suffix path.
                if (barcode.Length >= 4 && barcode.Length <= 6 && Utility.Utility.GetAutoCheckSetting(dbHelper))
                {
                    filter += string.Format(" and barcode like '%{0}'", barcode.Replace("'", "''"));
                }
                else
                {
                    filter += string.Format(" and barcode = '{0}'", barcode.Replace("'", "''"));
                }
            }
            string customCondition = "";
            string advanceFilter = "";
            string deptFilter = "";
            string orderFilter = " order by item_no";
            #endregion

            try
            {
                // Splitting the empty customCondition yields a one-element array holding an empty
                // string.
                var list = DataService.GetDataForSql<List<BaItem>>(dbHelper, clsFilter, filter,
                    deptFilter, orderFilter, advanceFilter,
                    customCondition.Split(new char[] { '&' }), pageSize, page);
                return JsonConvert.SerializeObject(list);
            }
            catch (Exception ex)
            {
                Logs.Error("查询销售商品出错", ex.Message);
                // Failures return a hand-built JSON object with success false, not a serialized
                // list.
                return "{\"success\":false,\"error\":\"" + string.Format("查询销售商品出错{0}", ex.Message) + "\",\"data\":\"\"}";
            }
        }

        public string RequestName()
        {
            return "ba_item";
        }

        /// <summary>
        /// Scans every Pos_FuncSet row, matching keys case-insensitively, and fills the four
        /// fresh-barcode settings. A later row with the same key overwrites an earlier one. It
        /// returns null when no prefix is configured or when any step throws, for example a
        /// non-numeric decimal count. Execute then treats the barcode as an ordinary one.
        /// </summary>
        private PosPluFreshInfo GetFreshSetting()
        {
            try
            {
                PosPluFreshInfo freshInfo = new PosPluFreshInfo();
                string key;
                TigerResult<DataTable> resultKeyAndValue = DataService.GetDataForSql<DataTable>(dbHelper, "select Posfunckey,Posfuncvalue from Pos_FuncSet ");
                if (resultKeyAndValue.Result)
                {
                    foreach (DataRow item in resultKeyAndValue.Data.Rows)
                    {
                        key = item["Posfunckey"].ToString().ToLower();
                        if (key == "freshbarcodetail")
                        {
                            freshInfo.PosPluFreshNO = item["Posfuncvalue"].ToString().Trim();
                        }
                        if (key == "freshpricet")
                        {
                            freshInfo.PosPluFreshType = item["Posfuncvalue"].ToString().Trim();
                        }
                        if (key == "freshnumberdec")
                        {
                            freshInfo.PosPluFreshAMT = int.Parse(item["Posfuncvalue"].ToString().Trim());
                        }
                        if (key == "freshbarcode18")
                        {
                            freshInfo.PosPluFreshType18 = item["Posfuncvalue"].ToString().Trim();
                        }
                    }
                }
                return string.IsNullOrEmpty(freshInfo.PosPluFreshNO) ? null : freshInfo;
            }
            catch (Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// 获取生鲜品价格
        /// </summary>
        public void GetFreshItemPrice(PosPluFreshInfo FreshSetting, string filter, bool weightFlag, ref decimal realQty, ref decimal realPrice, ref decimal realAmount, ref bool requiredRefreshPrice)
        {
            // All three outputs start at -1, the value Execute reads as not decoded.
            // requiredRefreshPrice is reset only on the 18-digit path.
            realQty = decimal.MinusOne;
            realAmount = decimal.MinusOne;
            realPrice = decimal.MinusOne;
            int times;
            if (filter.Length == 13)
            {
                // 13-digit layout: five value digits at index 7. For 2123456001508 they read
                // "00150" = 150. With 2 decimals, times = 100, giving 1.50 as an amount under type
                // "1", otherwise as a quantity.
                times = (int)Math.Pow(10, FreshSetting.PosPluFreshAMT);
                int itemValue = int.Parse(filter.Substring(7, 5));
                if (FreshSetting.PosPluFreshType.Equals("1"))
                {
                    realAmount = itemValue * 1.0m / times;
                }
                else
                {
                    realQty = itemValue * 1.0m / (weightFlag ? times : 1);
                }
                return;
            }
            // Any length other than 13 or 18 leaves all outputs at -1.
            if (filter.Length != 18)
            {
                return;
            }

            requiredRefreshPrice = false;
            times = (int)Math.Pow(10, FreshSetting.PosPluFreshAMT);
            string type18 = FreshSetting.PosPluFreshType18;
            int firstValue, secondValue;
            // Type 1 splits the value digits 6+4 (indexes 7–12 and 13–16). Every other type splits
            // them 5+5 (7–11 and 12–16). Index 17 is never read.
            if (type18 != "1")
            {
                firstValue = int.Parse(filter.Substring(7, 5));
                secondValue = int.Parse(filter.Substring(12, 5));
            }
            else
            {
                firstValue = int.Parse(filter.Substring(7, 6));
                secondValue = int.Parse(filter.Substring(13, 4));
            }

            // Types 1 and 2: the first field is the amount and the second is the weight in
            // thousandths. For example, 01500 and 02500 with 2 decimals give amount 15.00 and
            // quantity 2.5.
            if (type18 == "2")
            {
                realAmount = firstValue * 1.0m / times;
                realQty = secondValue * 1.0m / (weightFlag ? 1000 : 1);
            }
            else if (type18 == "3")
            {
                realQty = secondValue * 1.0m / (weightFlag ? 1000 : 1);
                realAmount = firstValue * 1.0m / times * realQty;
            }
            else if (type18 == "4")
            {
                realQty = firstValue * 1.0m / (weightFlag ? 1000 : 1);
                realAmount = secondValue * 1.0m / times;
            }
            else if (type18 == "5")
            {
                realQty = firstValue * 1.0m / (weightFlag ? 1000 : 1);
                realAmount = secondValue * 1.0m / times * realQty;
            }
            else if (type18 == "1")
            {
                realAmount = firstValue * 1.0m / times;
                realQty = secondValue * 1.0m / (weightFlag ? 1000 : 1);
            }
            // For 15.00 over 2.5 this gives a price of 6. For an unknown type18, both values stay
            // -1, so the price is 1. Execute then keeps its quantity of 1.
            realPrice = realAmount / realQty;
            // Rounding to three decimals happens after the price is computed, so the price uses
            // the unrounded quantity.
            realQty = decimal.Parse(realQty.ToString("0.000"));
        }
    }
}
