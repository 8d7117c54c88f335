/*
 * Decides whether the Alipay coupon feature is on by checking whether a system option has a value,
 * and turns it off by deleting that option's row. Both methods pick the option code the same way:
 * one code for Basic products, another for all other product types. A single instance is built in
 * the static constructor and exposed through Instance.
 */
using System;
using System.Data;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility;
using Tiger.Utility.Product;
using Tiger.Utility.DbAccess;


namespace Ixdenex.MiddleWare.UI.Action.AlipayCoupon
{
    class AlipayCouponConfigLoader
    {
        private static AlipayCouponConfigLoader instance;
        /// <summary>
        /// 获取支付宝优惠券单实例
        /// </summary>
        public static AlipayCouponConfigLoader Instance
        {
            get { return instance; }
        }

        private AlipayCouponConfigLoader()
        {
        }

        /// <summary>
        /// 获取当前功能的状态是否可用，true启用，false取消
        /// </summary>
        /// <returns></returns>
        public bool GetStatus()
        {
            // A Basic product checks OPTIONCODE_IGHTCARDZFBYHQLJ, and any other product type
            // checks OPTIONCODE_ZFBYHQLJ.
            string optionCode = GlobalHelper._Global._MiddleWareArgs.Product.ProductType == ProductType.Basic ? General.SystemOption.OPTIONCODE_IGHTCARDZFBYHQLJ : General.SystemOption.OPTIONCODE_ZFBYHQLJ;
            // A null or empty value means off, and any non-empty value counts as on.
            if (string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue(optionCode, null)))
                return false;
            else
                return true;
        }

        /// <summary>
        /// 取消当前功能，具体功能剔除工作由具体功能自行实现
        /// </summary>
        /// <returns></returns>
        public bool Disable(out string errMsg)
        {

            #region 暂时的方式
            // This is the same choice GetStatus makes, so the deleted code matches the one it
            // checks.
            string optionValue = GlobalHelper._Global._MiddleWareArgs.Product.ProductType == ProductType.Basic ? General.SystemOption.OPTIONCODE_IGHTCARDZFBYHQLJ : General.SystemOption.OPTIONCODE_ZFBYHQLJ;

            #endregion

            try
            {
                // The affected-row count is ignored, so success is reported even when no row
                // matched.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("delete SystemOption where organization_id=1 and option_group='PlatformPayParams' and option_code='" + optionValue + "'   ", new IDbDataParameter[0]);
                errMsg = null;
                return true;
            }
            catch (Exception ex)
            {
                // Database errors come back as a message instead of being thrown, so callers must
                // check the result.
                errMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// This runs before Instance is first read, so Instance never returns null.
        /// </summary>
        static AlipayCouponConfigLoader()
        {
            instance = new AlipayCouponConfigLoader();
        }
    }
}
