/*
 * Reports whether the Kuaishou coupon channel is configured and turns it off by deleting its
 * system option row. The instance is built once when the class initializes and is shared through
 * Instance.
 */
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility.Product;
using System;

namespace Ixdenex.MiddleWare.UI.Action.KuaishouCoupon
{
    class KuaishouCouponConfigLoader
    {
        /// <summary>
        /// Held as object and cast back to the class on each read of Instance.
        /// </summary>
        static object instance = new KuaishouCouponConfigLoader();

        public static KuaishouCouponConfigLoader Instance
        {
            get
            {
                return (KuaishouCouponConfigLoader)instance;
            }
        }

        private KuaishouCouponConfigLoader()
        {
        }

        public bool GetStatus()
        {
            // The channel counts as enabled only while the option has a non-empty value; a missing
            // or empty option means disabled.
            return !string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("KuaishouCouponChannelKey", null));
        }

        public bool Disable(out string errMsg)
        {
            errMsg = null;
            string sql;
            // RegPlayer products keep SysOption in PosSys_System; every other product type uses
            // Palm3_Customer.
            if (GlobalHelper._Global._MiddleWareArgs.Product.ProductType == ProductType.RegPlayer)
            {
                sql = "DELETE FROM s FROM [PosSys_System].[dbo].[SysOption] s WHERE s.OptionName = 'KuaishouCouponChannelKey'";
            }
            else
            {
                sql = " DELETE FROM s FROM Palm3_Customer.dbo.SysOption s WHERE s.OptionName = 'KuaishouCouponChannelKey' ";
            }
            try
            {
                // The affected row count is ignored, so the call returns true even when no option
                // row existed.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(sql, new System.Data.IDbDataParameter[0]);
                return true;
            }
            catch (Exception ex)
            {
                // On failure the exception message is returned through errMsg and the method
                // returns false; on success errMsg stays null.
                errMsg = ex.Message;
                return false;
            }
        }
    }
}
