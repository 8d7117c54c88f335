/*
 * Holds one sales flow header, read through DefaultCustom entries whose source and alias equal the
 * property name, together with its line items in SaleDetail. CashAmount and SubsidyAmount are
 * computed on every read by parsing the Other1 text; neither value is stored.
 */
using System.Collections.Generic;
using System.Linq;

namespace CylaNex.Model
{
    public class W83PosFlowInfo
    {

        /// <summary>
        /// 销售日期
        /// </summary>
        [DefaultCustom("SaleDate", "SaleDate", "", true, false, false, false)]
        public string SaleDate { get; set; }

        [DefaultCustom("FlowNo", "FlowNo", "", true, false, false, false)]
        public string FlowNo { get; set; }

        [DefaultCustom("BranchName", "BranchName", "", true, false, false, false)]
        public string BranchName { get; set; }

        [DefaultCustom("Organize", "Organize", "", true, false, false, false)]
        public string Organize { get; set; }

        [DefaultCustom("VipName", "VipName", "", true, false, false, false)]
        public string VipName { get; set; }

        [DefaultCustom("MobileNo", "MobileNo", "", true, false, false, false)]
        public string MobileNo { get; set; }

        [DefaultCustom("VipNo", "VipNo", "", true, false, false, false)]
        public string VipNo { get; set; }

        [DefaultCustom("SaleAmt", "SaleAmt", "", true, false, false, false)]
        public decimal SaleAmt { get; set; }


        [DefaultCustom("Other1", "Other1", "", true, false, false, false)]
        public string Other1 { get; set; }


        /// <summary>
        /// 现金金额
        /// </summary>
        public decimal CashAmount
        {
            get
            {
                // If Other1 is null or empty, or either marker is missing, both amounts read as
                // zero.
                if (string.IsNullOrEmpty(Other1) || !Other1.Contains("现金金额") || !Other1.Contains("补贴金额"))
                {
                    return decimal.Zero;
                }

                // Drops the cash marker and turns the subsidy marker into a separator:
                // "现金金额12.5补贴金额3" becomes "12.5_3" and splits into "12.5" and "3". An underscore
                // anywhere else in Other1 gives more than two parts.
                string[] arr = Other1.Replace("现金金额", "").Replace("补贴金额", "_").Split(new char[] { '_' });
                if (arr.Count() != 2)
                {
                    return decimal.Zero;
                }

                // TryParse leaves zero on text it cannot parse and uses the current culture's
                // number format.
                decimal dCash; decimal.TryParse(arr[0], out dCash);

                return dCash;
            }
        }


        /// <summary>
        /// 补贴金额
        /// </summary>
        public decimal SubsidyAmount
        {
            get
            {
                if (string.IsNullOrEmpty(Other1) || !Other1.Contains("现金金额") || !Other1.Contains("补贴金额"))
                {
                    return decimal.Zero;
                }

                string[] arr = Other1.Replace("现金金额", "").Replace("补贴金额", "_").Split(new char[] { '_' });
                if (arr.Count() != 2)
                {
                    return decimal.Zero;
                }

                // Same split as CashAmount, taking the second part; for the example above this
                // returns 3.
                decimal dSubsidy; decimal.TryParse(arr[1], out dSubsidy);

                return dSubsidy;
            }
        }


        /// <summary>
        /// 销售明细
        /// </summary>
        public List<W83PosFlowDet> SaleDetail { get; set; }

    }
}
