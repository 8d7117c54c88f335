/*
 * Reads and clears the on/off switch for the Hiboos feature, which is kept as a system option row
 * named by StrUtils.HIBOOS_ENABLED. One shared instance is reached through Instance. GetStatus
 * treats any non-empty option value as enabled. Disable deletes that option from both the option
 * table and its level table, in a database picked by product type.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using System.Data.SqlClient;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility.DbAccess;
using Tiger.Utility;
using Tiger.Utility.Product;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.UI.Action.Hiboos
{
    /// <summary>
    /// 嗨啵业务配置加载类
    /// </summary>
    class HiboosConfigLoader
    {
        private static HiboosConfigLoader instance = new HiboosConfigLoader();
        public static HiboosConfigLoader Instance
        {
            get
            {
                return (HiboosConfigLoader)instance;
            }
        }
        /// <summary>
        /// The constructor is private, so Instance is the only way to reach the object.
        /// </summary>
        private HiboosConfigLoader()
        {
            
        }

        /// <summary>
        /// 获取开启状态
        /// </summary>
        public bool GetStatus()
        {
            // The default is empty, so any non-empty value counts as enabled, even "0"; only a
            // null or empty value reads as disabled.
            var value = GlobalHelper._Global.GetSysOptionValue(StrUtils.HIBOOS_ENABLED, "");
            return !string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public bool Disable(out string errMsg)
        {
            errMsg = null;
            string sql;
            // Client products keep their options in TobpMiddle_Client and all others in
            // IxdenexMiddle. The leading use statement selects that database before both deletes
            // run.
            if (GlobalHelper._Global._MiddleWareArgs.Product.ProductType == ProductType.Client)
            {
                sql = @"use TobpMiddle_Client;
                    delete from T_Sys_WareHouse_Option where OptionName = '" + StrUtils.HIBOOS_ENABLED + @"';
                    delete from T_Sys_WareHouse_Option_Level where OptionName = '" + StrUtils.HIBOOS_ENABLED + @"';";
            }
            else
            {
                sql = @"use IxdenexMiddle;
                    delete from T_Sys_WareHouse_Option where OptionName = '" + StrUtils.HIBOOS_ENABLED + @"';
                    delete from T_Sys_WareHouse_Option_Level where OptionName = '" + StrUtils.HIBOOS_ENABLED + @"';";
            }
            // Failures are not thrown to the caller. The exception message goes out through errMsg
            // and the method returns false.
            try
            {
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(sql);
                return true;
            }
            catch(Exception e)
            {
                errMsg = e.Message;
                return false;
            }
        }

    }
}
