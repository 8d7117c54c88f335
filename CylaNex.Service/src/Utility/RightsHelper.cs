/*
 * Turns a rights code into the static ServiceRightsState flags. SetRights takes the four hex
 * digits from registration, expands them to a 16-bit binary string and maps its positions to flags
 * from the most significant bit down. SetRightsByOcs takes a string already made of '0' and '1'
 * characters and maps the same positions directly. Both use positions 0 to 9 and 15 and skip 10 to
 * 14, and a flag that is not assigned keeps its previous value.
 */
using System;
using Tiger.Utility;

namespace CylaNex.Service.Utility
{
    public class RightsHelper
    {
        /// <summary>
        /// 根据产品注册码设置这个产品的权限
        /// 2014-08-01
        /// </summary>
        /// <param name="rights">注册码的权限部分</param>
        public static void SetRights(string rights)
        {
            try
            {
                string rightString = "";

                // Example: "C000" is 49152, binary "1100000000000000", so only BasicRead and
                // BasicWrite come out true. A value needing more than sixteen bits, such as
                // "10000", yields a longer string.
                rightString = Convert.ToString(Convert.ToInt32(rights, 16), 2).PadLeft(16, '0');

                // A wrong length logs an error and returns before any flag is touched, so the
                // previous rights stay in force.
                if (string.IsNullOrEmpty(rightString) || rightString.Length != 16)
                {
                    LogUtility.WriteErrorLog("获取权限信息失败。");
                    return;
                }

                if (!string.IsNullOrEmpty(rights))
                {
                    // Position 0 is the top bit of the hex value, so the first hex digit alone
                    // decides BasicRead, BasicWrite, VipInterface and SaveCardInterface.
                    ServiceRightsState.BasicRead = rightString.Substring(0, 1) == "1";
                    ServiceRightsState.BasicWrite = rightString.Substring(1, 1) == "1";
                    //-------------------------------------------------------------
                    ServiceRightsState.VipInterface = rightString.Substring(2, 1) == "1";
                    ServiceRightsState.SaveCardInterface = rightString.Substring(3, 1) == "1";
                    ServiceRightsState.BigSaleSheetInterface = rightString.Substring(4, 1) == "1";
                    ServiceRightsState.BaseSaleInterface = rightString.Substring(5, 1) == "1";
                    ServiceRightsState.InStockInterface = rightString.Substring(6, 1) == "1";
                    ServiceRightsState.StockInterface = rightString.Substring(7, 1) == "1";
                    ServiceRightsState.OtherInterface = rightString.Substring(8, 1) == "1";
                    ServiceRightsState.AutoInterface = rightString.Substring(9, 1) == "1";
                    //-------------------------------------------------------------
                    ServiceRightsState.SuperRights = rightString.Substring(15, 1) == "1";
                }
            }
            catch (Exception blank)
            {
                // Text that is not valid hex or does not fit an Int32 fails in the conversion,
                // before any assignment, so the error is logged and no flag changes.
                LogUtility.WriteErrorLog(blank.ToString());
            }
        }
        /// <summary>
        /// 2014-08-01
        /// </summary>
        /// <param name="rightsStr"></param>
        public static void SetRightsByOcs(string rightsStr)
        {
            // Null or empty input changes nothing. Any character other than '1' clears the flag at
            // its position, and a shorter string leaves later flags as they were: "11" sets
            // BasicRead and BasicWrite and touches nothing else.
            if (!string.IsNullOrEmpty(rightsStr))
            {
                if (rightsStr.Length >= 1)
                {
                    ServiceRightsState.BasicRead = rightsStr.Substring(0, 1) == "1";
                }

                if (rightsStr.Length >= 2)
                {
                    ServiceRightsState.BasicWrite = rightsStr.Substring(1, 1) == "1";
                }

                if (rightsStr.Length >= 3)
                {
                    ServiceRightsState.VipInterface = rightsStr.Substring(2, 1) == "1";
                }

                if (rightsStr.Length >= 4)
                {
                    ServiceRightsState.SaveCardInterface = rightsStr.Substring(3, 1) == "1";
                }

                if (rightsStr.Length >= 5)
                {
                    ServiceRightsState.BigSaleSheetInterface = rightsStr.Substring(4, 1) == "1";
                }

                if (rightsStr.Length >= 6)
                {
                    ServiceRightsState.BaseSaleInterface = rightsStr.Substring(5, 1) == "1";
                }

                if (rightsStr.Length >= 7)
                {
                    ServiceRightsState.InStockInterface = rightsStr.Substring(6, 1) == "1";
                }

                if (rightsStr.Length >= 8)
                {
                    ServiceRightsState.StockInterface = rightsStr.Substring(7, 1) == "1";
                }

                if (rightsStr.Length >= 9)
                {
                    ServiceRightsState.OtherInterface = rightsStr.Substring(8, 1) == "1";
                }

                if (rightsStr.Length >= 10)
                {
                    ServiceRightsState.AutoInterface = rightsStr.Substring(9, 1) == "1";
                }

                // SuperRights is set only when the string reaches sixteen characters.
                if (rightsStr.Length >= 16)
                {
                    ServiceRightsState.SuperRights = rightsStr.Substring(15, 1) == "1";
                }
            }
        }
    }
}
