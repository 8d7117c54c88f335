/*
 * Checks the product's registration and turns the outcome into service rights. CheckRegidit reads
 * serial and register numbers from the database server named in the service arguments. It
 * recomputes the expected register number with GetRegisterNo and, on a match, passes a
 * four-character hex rights code to RightsHelper.SetRights. Any exception during the check is
 * logged, not thrown.
 */
using System;
using System.Linq;
using Tiger.Utility;
using Tiger.Utility.Product;

namespace CylaNex.Service.Utility
{
    public class CheckRegister
    {
        private static APIArgs _args { get; set; }

        /// <summary>
        /// Static, so it persists across calls; it is not reassigned when the W83 register number
        /// has four or fewer characters, and then keeps whatever an earlier call left.
        /// </summary>
        private static bool isRigister = false;

        /// <summary>
        /// 验证软件注册
        /// 2014-08-01
        /// </summary>
        public static void CheckRegidit()
        {
            try
            {
                //根据产品注册权限字符串
                string rightsStr = "";

                _args = APIController.LoadServiceArgs();

                //检查产品是否已经注册
                string serialNo = ProductUtility.GetProductSerialNo(_args.DatabaseServer, _args.Product);
                string registerNo = ProductUtility.GetProductRegisterNo(_args.DatabaseServer, _args.Product);

                string serialNoCompanyPlug = "";
                string registerNoCompanyPlug = "";


                //序列号为空表示没有注册过
                if (string.IsNullOrEmpty(serialNo))
                {
                    // An empty serial number grants "FFFF", which SetRights expands to sixteen 1
                    // bits, switching every mapped flag on.
                    rightsStr = "FFFF";
                    isRigister = true;
                }
                else
                {
                    //如果存在相应版本的序列号,则该软件版本需要进行验证
                    serialNoCompanyPlug = ProductUtility.ValueAddSoftGetSerialNo(_args.DatabaseServer, _args.Product, "W83");
                    registerNoCompanyPlug = ProductUtility.ValueAddSoftGetRegisterNo(_args.DatabaseServer, _args.Product, "W83");

                    // The W83 register number is a four-character rights prefix followed by a tail
                    // that must equal GetRegisterNo's result for the W83 serial number and that
                    // prefix.
                    if (registerNoCompanyPlug.Length > 4)
                    {
                        rightsStr = registerNoCompanyPlug.Substring(0, 4);

                        if (GetRegisterNo(serialNoCompanyPlug, rightsStr) == registerNoCompanyPlug.Substring(4, registerNoCompanyPlug.Length - 4))
                        {
                            isRigister = true;
                        }
                        else
                        {
                            isRigister = false;
                        }
                    }
                }


                //如果已经注册则根据注册信息设置权限
                if (isRigister)
                {
                    RightsHelper.SetRights(rightsStr);
                }

            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("验证注册发生异常!详细信息：" + ex.Message);
            }
        }

        private static string GetRegisterNo(string serialNo, string rightStr)
        {

            long sum;

            long pqgx = 0;
            string rights = "";

            rights = rightStr;
            // Letters count as A=10, B=11 and onward by character code, and other characters as a
            // decimal digit; each is weighted by 100 raised to its position plus one, so "0001"
            // gives 1 × 100^4 = 100000000.
            for (int j = 0; j < 4; j++)
            {
                if (Convert.ToInt32(rights.ToCharArray()[j]) >= Convert.ToInt32('A'))
                {
                    pqgx = pqgx + Convert.ToInt64(((Convert.ToInt32(rights.ToCharArray()[j]) - Convert.ToInt32('A')) + 10) * (Math.Pow(100, j + 1)));
                }
                else
                {
                    pqgx = pqgx + Convert.ToInt64(int.Parse(rights.Substring(j, 1)) * (Math.Pow(100, j + 1)));
                }
            }
            // Drops the first serial character; the rest must parse as a long, and the last two
            // characters as an int. Example, serial "X1234" with rights "0001": 1234 + 123456789 +
            // 838383 × 34 + 100000000 = 251963045, returned reversed as "540369152".
            string serialnoStr = serialNo.Substring(1, serialNo.Length - 1);
            // 注册码校验公式
            sum = Convert.ToInt64(serialnoStr) + 123456789;
            sum = sum + 838383 * int.Parse(serialNo.Substring(serialNo.Length - 2, 2));
            sum = sum + pqgx;
            string registerNo = sum.ToString();
            return new string(registerNo.ToCharArray().Reverse().ToArray());
        }
    }
}
