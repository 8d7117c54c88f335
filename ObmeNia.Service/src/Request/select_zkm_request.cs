/*
 * Looks up the discount promotions that apply right now to a scanned code at one branch, and
 * returns them as a JSON-serialized TigerResult. Execute can first map a combination code to its
 * pdp_name through ms_PDT. For 13- or 18-character codes that start with the configured fresh
 * prefix, it cuts out the embedded item code, then decodes quantity and amount from the remaining
 * digits for each promotion row. GetFreshSetting reads the prefix and the decoding modes from
 * ms_para9010, and GetFreshItemPrice does the digit arithmetic. Data-layer failures are serialized
 * back unchanged; validation failures use ErrKey 3501.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Ixdenex.DataAccessEx;
using System.Data;
using System.Data.SqlClient;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Utility;
using System.Linq;
using Newtonsoft.Json;
using Globals.Result;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// Request handler. Set the three properties before calling Execute; the result is always a
    /// JSON string, never an exception from validation.
    /// </summary>
    public class select_zkm_request : base_request, IRequest
    {

        /// <summary>
        /// Scanned code; it must be non-empty. When code_type is 1, Execute overwrites it with the
        /// looked-up pdp_name, so the item_no echoed in results is that name.
        /// </summary>
        public string item_no { get; set; }

        /// <summary>
        /// Matched either exactly or as a substring of pos_zkm_42.branch_no.
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// Only the value 1 changes behaviour: it treats item_no as a pdt_no1 to be mapped to a
        /// combination.
        /// </summary>
        public int code_type { get; set; }

        public string Execute()
        {

            string real_item_no = "";
            PosPluFreshInfo FreshSetting = null;

            string exec_sql = "";

            // An empty code fails before any query runs.
            if (string.IsNullOrEmpty(this.item_no))
            {
                TigerResult<bool> result = new TigerResult<bool>();
                result.Result = false;

                result.ErrKey = "3501";
                result.ErrMessage = "条码不合法";

                return Newtonsoft.Json.JsonConvert.SerializeObject(result);
            }

            List<SqlParameter> parms = new List<SqlParameter>();
            List<SqlParameter> pdp_parms = new List<SqlParameter>();

            String itemSql = "";

            if (this.code_type == 1)  //组合促销！
            {
                itemSql = "select pdp_name from ms_PDT  with (nolock) where pdp_no in(select pdp_no from ms_pdt_1 where pdt_no1 = @item_no)";

                pdp_parms.Add(Utility.Utility.CreateDbParameter("@item_no", this.item_no));

                TigerResult<DataSet> pdt_dt_set = DataService.ExecuteDataSet(dbHelper, itemSql, pdp_parms.ToArray());

                if (!pdt_dt_set.Result)
                {
                    return Newtonsoft.Json.JsonConvert.SerializeObject(pdt_dt_set);
                }

                // A query that returns no table at all is reported as a missing promotion.
                if (pdt_dt_set.Data.Tables.Count <= 0)
                {
                    TigerResult<bool> result = new TigerResult<bool>();
                    result.Result = false;

                    result.ErrKey = "3501";
                    result.ErrMessage = "该促销不存在";
                    return Newtonsoft.Json.JsonConvert.SerializeObject(result);
                }

                string pdp_name = "";
                System.Collections.IEnumerator enumerator = pdt_dt_set.Data.Tables[0].Rows.GetEnumerator();
                try
                {
                    // The loop keeps the last row's pdp_name, so if several combinations contain
                    // the code, only the final row returned counts. Zero rows leave the name empty
                    // and trigger the error below.
                    while (enumerator.MoveNext())
                    {
                        DataRow row = (DataRow)enumerator.Current;
                        pdp_name = row["pdp_name"].ToString();
                    }
                }
                finally
                {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }

                if (string.IsNullOrEmpty(pdp_name))
                {
                    TigerResult<bool> result = new TigerResult<bool>();
                    result.Result = false;

                    result.ErrKey = "3501";
                    result.ErrMessage = "该优惠组合不存在";
                    return Newtonsoft.Json.JsonConvert.SerializeObject(result);
                }

                // From here on, the combination name serves as the code for the prefix check, the
                // promotion query and the item_no echoed in results.
                this.item_no = pdp_name;
            }

            real_item_no = this.item_no;
            FreshSetting = null;

            // Only 13- and 18-character codes are candidates for label decoding. The settings
            // query runs only in that case, so otherwise FreshSetting stays null and per-row
            // decoding is skipped.
            if ((this.item_no.Length == 13) || (this.item_no.Length == 18))
            {
                FreshSetting = GetFreshSetting();

                if ((FreshSetting != null)
                    && !string.IsNullOrEmpty(FreshSetting.PosPluFreshNO)
                    && (this.item_no.Length > FreshSetting.PosPluFreshNO.Length)
                    && (this.item_no.Substring(0, FreshSetting.PosPluFreshNO.Length) == FreshSetting.PosPluFreshNO))
                {
                    // Takes the characters after the prefix, up to position 7, as the item code.
                    // Example: prefix "2" and code "2123456012345" give Substring(1, 6) =
                    // "123456".
                    real_item_no = this.item_no.Substring(FreshSetting.PosPluFreshNO.Length, 7 - FreshSetting.PosPluFreshNO.Length);
                }
            }

            // A header matches only when both the ms_PFH period and the pos_zkm_42 line period
            // cover the current time, and only lines with an empty sty_no count.
            exec_sql = "select * from ms_PFH nolock where pfh_start_date <= getdate() and pfh_end_date >= getdate() and pfh_no in (select  distinct pfh_no from pos_zkm_42 nolock where item_no = @item_no and  sty_no = ''\n" +
                "and beg_date <= getdate() and end_date >= getdate()\n" +
                "and (branch_no = @branch_no or charindex(@branch_no,branch_no)>0))";

            // pos_zkm_42 is searched with the stripped code, not the scanned one.
            parms.Add(Utility.Utility.CreateDbParameter("@item_no", real_item_no));
            parms.Add(Utility.Utility.CreateDbParameter("@branch_no", this.branch_no));

            TigerResult<DataSet> result1 = DataService.ExecuteDataSet(dbHelper, exec_sql, parms.ToArray());

            // Data-layer failures are returned as their own serialized result.
            if (!result1.Result)
            {
                return Newtonsoft.Json.JsonConvert.SerializeObject(result1);
            }

            List<dsctbar_list> dsctbar_list = new List<dsctbar_list>();

            // No table, or a table with no rows, yields a successful result with an empty list.
            if (result1.Data.Tables.Count > 0)
            {
                System.Collections.IEnumerator pfh_enumerator = result1.Data.Tables[0].Rows.GetEnumerator();
                try
                {
                    while (pfh_enumerator.MoveNext())
                    {


                        DataRow row = (DataRow)pfh_enumerator.Current;
                        string dsctbar_type = row["dsct_type"].ToString();
                        string dsctbar_name = row["dsct_name"].ToString();
                        decimal dsct_rate = 0;
                        // dsct_rate comes from the condition_type column. A value that isn't a
                        // decimal leaves it at 0 rather than failing.
                        decimal.TryParse(row["condition_type"].ToString(), out dsct_rate);
                        string item_name = row["item_name"].ToString();
                        string dsctbar_flag = row["dsct_flag"].ToString();

                        string item_weight_flag = row["item_weight_flag"].ToString();
                        bool weightFlag = item_weight_flag.Equals("1");

                        decimal condition_value = 0;
                        decimal.TryParse(row["condition_value"].ToString(), out condition_value);
                        string pfh_no = row["pfh_no"].ToString();

                        // The quantity text is followed directly by pfh_no; for example, "1" and
                        // "P01" give "1P01".
                        string qty = "1" + pfh_no;

                        if (FreshSetting != null)
                        {
                            decimal realQty = 0;//记录影响金额的数量
                            decimal realPrcie = 0;//实际价格
                            decimal realAmount = 0;

                            bool requiredRefreshPrice = false;
                            bool isWeight = false;

                            // True only when the prefix matched and the code was shortened.
                            // Decoding then runs once per promotion row, using that row's
                            // condition_value as the unit price.
                            if (real_item_no != this.item_no)
                            {
                                GetFreshItemPrice(FreshSetting, this.item_no, item_weight_flag, weightFlag, condition_value, ref realQty, ref realPrcie, ref realAmount, ref requiredRefreshPrice, ref isWeight);

                                // A non-positive amount, including the -1 left by an unrecognized
                                // mode, keeps the row's own condition_value as sale_price.
                                if (realAmount > 0)
                                {
                                    condition_value = realAmount;
                                }

                                // The decoded quantity replaces the default "1" only when decoding
                                // sets one; the -1 marker keeps the default.
                                qty = (realQty != -1 ? realQty.ToString() : "1") + pfh_no;
                            }
                        }

                        dsctbar_list item = new dsctbar_list();
                        item.dsctbar_type = dsctbar_type;
                        item.dsctbar_name = dsctbar_name;
                        item.item_name = item_name;
                        item.dsctbar_flag = dsctbar_flag;
                        item.dsct_rate = dsct_rate;
                        item.sale_price = condition_value;
                        item.item_no = this.item_no;
                        item.real_item_no = real_item_no;
                        item.qty = qty;
                        dsctbar_list.Add(item);
                    }

                }
                finally
                {
                    IDisposable disposable = pfh_enumerator as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }


            TigerResult<List<dsctbar_list>> success = new TigerResult<List<dsctbar_list>>();
            success.Result = true;
            success.Data = dsctbar_list;

            return Newtonsoft.Json.JsonConvert.SerializeObject(success);

        }

        /// <summary>
        /// Builds decoding settings from ms_para9010. Code 27 is the prefix, 28 the 13-character
        /// mode, 44 the 18-character mode and 29 the number of implied decimal places. Returns null
        /// when the query fails, no prefix is set, or any step throws (for example, code 29 not
        /// being an integer); a null result disables decoding in Execute.
        /// </summary>
        private PosPluFreshInfo GetFreshSetting()
        {
            try
            {
                PosPluFreshInfo info = new PosPluFreshInfo();
                TigerResult<DataTable> result = DataService.GetDataForSql<DataTable>(dbHelper, "select * from ms_para9010 nolock where para_code in ('27','28','29','43','44','45')");
                if (result.Result)
                {
                    string a = "";
                    System.Collections.IEnumerator enumerator = result.Data.Rows.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            DataRow row = (DataRow)enumerator.Current;
                            a = row["para_code"].ToString().ToLower();
                            if (a == "27")
                            {
                                info.PosPluFreshNO = row["para_value"].ToString().Trim();
                                continue;
                            }
                            if (a == "29")
                            {
                                info.PosPluFreshAMT = int.Parse(row["para_value"].ToString().Trim());
                                continue;
                            }
                            if (a == "28")
                            {
                                info.PosPluFreshType = row["para_value"].ToString().Trim();
                                continue;
                            }
                            if (a == "44")
                            {
                                info.PosPluFreshType18 = row["para_value"].ToString().Trim();
                            }
                        }
                    }
                    finally
                    {
                        IDisposable disposable = enumerator as IDisposable;
                        if (disposable != null)
                        {
                            disposable.Dispose();
                        }

                    }
                }


                // A failed query also ends here, because info then has no prefix.
                if (string.IsNullOrEmpty(info.PosPluFreshNO))
                {
                    return null;
                }

                return info;
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Decodes a label code into quantity and amount, writing them through the ref parameters.
        /// The object parameters are cast back to PosPluFreshInfo and string. sale_price is used
        /// only by the 13-character quantity mode.
        /// </summary>
        private static void GetFreshItemPrice(object FreshSetting, object filter, object item_weight_flag, bool weightFlag, decimal sale_price, ref decimal realQty, ref decimal realPrice, ref decimal realAmount, ref bool requiredRefreshPrice, ref bool isWeight)
        {
            PosPluFreshInfo freshInfo = (PosPluFreshInfo)FreshSetting;
            string code = (string)filter;
            int divisor;
            int inputAmount;
            int inputPrice;
            string freshType;

            // -1 marks a value that no branch below set; Execute checks for it.
            realQty = -1;
            realAmount = -1;
            realPrice = -1;

            if (code.Length == 13)
            {
                divisor = (int)Math.Pow(10d, freshInfo.PosPluFreshAMT);
                freshType = freshInfo.PosPluFreshType;
                // Characters 7–11 hold the default field; the final character is never read in
                // either 13-character layout.
                inputAmount = int.Parse(code.Substring(7, 5));

                if (freshType.Equals("TYPE13_A"))
                {
                    // Example: code "2123456012345" with 2 decimals reads "01234" and gives 1234 /
                    // 100 = 12.34.
                    realAmount = ((decimal)inputAmount) * 1.0m / ((decimal)divisor);
                }
                else if (freshType.Equals("TYPE13_B"))
                {
                    inputAmount = int.Parse(code.Substring(6, 6));
                    realAmount = ((decimal)inputAmount) * 1.0m / ((decimal)divisor);
                }
                else
                {
                    // Any other 13-character mode treats the digits as a quantity, scaled by the
                    // decimal setting only for weighed items, and prices it with sale_price.
                    // Example: 1234 with weightFlag false and sale_price 2 gives quantity 1234 and
                    // amount 2468; the step at the end then turns the quantity into 1.234.
                    isWeight = true;
                    realQty = ((decimal)inputAmount) * 1.0m / ((decimal)(weightFlag ? divisor : 1));
                    realAmount = sale_price * realQty;
                }
            }
            else if (code.Length == 18)
            {
                requiredRefreshPrice = false;
                divisor = (int)Math.Pow(10d, freshInfo.PosPluFreshAMT);
                freshType = freshInfo.PosPluFreshType18;

                // TYPE18_A splits the fields 6+4 digits (positions 7–12 and 13–16); every other
                // mode uses 5+5 (7–11 and 12–16). The final character is not read.
                if (freshType == "TYPE18_A")
                {
                    inputAmount = int.Parse(code.Substring(7, 6));
                    inputPrice = int.Parse(code.Substring(13, 4));
                }
                else
                {
                    inputAmount = int.Parse(code.Substring(7, 5));
                    inputPrice = int.Parse(code.Substring(12, 5));
                }

                isWeight = true;

                // Modes differ in which field holds the quantity and in whether the money field is
                // a total or a unit price. A, B and D read a total; C and E multiply a unit price
                // by the quantity. Weighed quantities are in thousandths, so 1500 becomes 1.5.
                if (freshType == "TYPE18_B" || freshType == "TYPE18_A")
                {
                    realAmount = ((decimal)inputAmount) * 1.0m / ((decimal)divisor);
                    realQty = ((decimal)inputPrice) * 1.0m / ((decimal)(weightFlag ? 1000 : 1));
                }
                else if (freshType == "TYPE18_C")
                {
                    realQty = ((decimal)inputPrice) * 1.0m / ((decimal)(weightFlag ? 1000 : 1));
                    realAmount = ((decimal)inputAmount) * 1.0m / ((decimal)divisor) * realQty;
                }
                else if (freshType == "TYPE18_D")
                {
                    realQty = ((decimal)inputAmount) * 1.0m / ((decimal)(weightFlag ? 1000 : 1));
                    realAmount = ((decimal)inputPrice) * 1.0m / ((decimal)divisor);
                }
                else if (freshType == "TYPE18_E")
                {
                    realQty = ((decimal)inputAmount) * 1.0m / ((decimal)(weightFlag ? 1000 : 1));
                    realAmount = ((decimal)inputPrice) * 1.0m / ((decimal)divisor) * realQty;
                }

                // For an unlisted 18-character mode, both values are still -1, so this yields 1,
                // and Execute keeps the row price.
                realPrice = realAmount / realQty;

                // Rounds the quantity to four decimals by formatting it and parsing the string
                // back.
                realQty = decimal.Parse(realQty.ToString("0.0000"));
            }

            // A non-weighed quantity of 1000 or more is scaled down by 1000, so 2000 becomes 2;
            // the -1 marker is unaffected.
            if (((string)item_weight_flag) == "0" && realQty >= 1000)
            {
                realQty = realQty / 1000;
            }
        }

        /// <summary>
        /// Identifier of this request; it matches the class name.
        /// </summary>
        public string RequestName()
        {
            return "select_zkm_request";
        }

    }


}
