/*
 * Reads and clears the Douyin coupon settings kept as system options. One instance, made in the
 * static constructor, is shared through Instance. GetStatus treats the feature as on when the
 * DouyinCouponStoreName option has a value. Disable blanks that option in T_SM_SysOption, so later
 * GetStatus calls return false.
 */
using System;
using System.Windows.Forms;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.UI.Action.DouyinCoupon;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.UI.Action.DouyinCoupon
{
    class DouyinCouponConfigLoader
    {
        static DouyinCouponConfigLoader instance;

        public static DouyinCouponConfigLoader Instance
        {
            get { return DouyinCouponConfigLoader.instance; }
        }

        static DouyinCouponConfigLoader()
        {
            instance = new DouyinCouponConfigLoader();
        }

        private DouyinCouponConfigLoader()
        {
        }

        /// <summary>
        /// 获取抖音小程序状态
        /// </summary>
        /// <returns></returns>
        public bool GetStatus()
        {
            return string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("DouyinCouponStoreName", null)) ? false : true;
        }

        /// <summary>
        /// 关闭功能
        /// </summary>
        /// <returns></returns>
        public bool Disable(out string errMsg)
        {
            errMsg = null;
            // AYD products also have their DouyinCouponToken row blanked in the same batch; other
            // product types keep the token and clear only the store name.
            string sql = GlobalHelper._Global._MiddleWareArgs.Product.ProductType == ProductType.AYD
                ? @"UPDATE T_SM_SysOption SET Value = N'' WHERE CodeName = 'DouyinCouponToken';UPDATE T_SM_SysOption SET Value = N'' WHERE CodeName = 'DouyinCouponStoreName'"
                : @"UPDATE T_SM_SysOption SET Value = N'' WHERE CodeName = 'DouyinCouponStoreName'";
            try
            {
                // The statements take no parameters, so an empty parameter array is passed, and an
                // AYD batch runs both updates in one call.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(sql, new System.Data.IDbDataParameter[0]);

                return true;
            }
            catch (Exception ex)
            {
                // Any database exception is caught and reported as false plus its message, so
                // callers never see the throw.
                errMsg = ex.Message;

                return false;
            }
        }
    }
}
