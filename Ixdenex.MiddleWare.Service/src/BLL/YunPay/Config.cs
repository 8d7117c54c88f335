using System;
using System.Data;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models.OpenToolInfo;

namespace Ixdenex.MiddleWare.Service.BLL.YunPay
{
    /// <summary>
    /// Settings of the UnionPay gateway as YunPayHelper and AcpService read them. They are the rows
    /// (SysNo, value) that the window's YunPay page (Ixdenex.MiddleWare.UI YunPayHelper) saves, each
    /// row setting the property of its name; read once, on first use. A failed read is logged and
    /// leaves what was read so far.
    /// </summary>
    public class Config
    {
        public static YunPaySettingInfo _YunPaySettingInfo;

        static Config()
        {
            _YunPaySettingInfo = new YunPaySettingInfo();
            _YunPaySettingInfo.Encoding = "UTF-8";
            try
            {
                string sql = GlobalHelper._Global._MiddleWareArgs.Product.ProductType == Tiger.Utility.Product.ProductType.WRGLXT
                    ? "select * from tbl_WFXPaySetting " : "select * from tbl_BranchPaySetting ";
                foreach (DataRow row in GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sql, null).Tables[0].Rows)
                {
                    string key = row["SysNo"].ToString().Trim();
                    var property = typeof(YunPaySettingInfo).GetProperty(key);
                    if (property == null)
                    {
                        continue;
                    }
                    string value = row["value"].ToString().Trim();
                    property.SetValue(_YunPaySettingInfo, property.PropertyType == typeof(bool) ? (object)(value == "1") : value, null);
                }
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("银联配置", "读取银联支付配置异常：" + ex.Message);
            }
        }
    }
}
