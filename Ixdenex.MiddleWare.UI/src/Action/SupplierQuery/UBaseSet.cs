/*
 * Configures the supplier query address by plugging into USettingAddress. It passes a label, a
 * text box name, and two delegates that load and save a TigerSupplierQueryInfo through
 * SupplierQueryHelper, and it supplies the two conversions between that object and the form
 * fields.
 */
using Ixdenex.MiddleWare.Models.OpenToolInfo;

namespace Ixdenex.MiddleWare.UI.Action.SupplierQuery
{
    /// <summary>
    /// 供应链查询基础设置: the address and web-service switch that SupplierQueryHelper reads and
    /// saves (the panel USupplierQueryTab opens).
    /// </summary>
    public class UBaseSet : USettingAddress<TigerSupplierQueryInfo>
    {
        public UBaseSet()
            : base("供应链查询地址", "tb_SupplierQueryUrl",
                (out TigerSupplierQueryInfo info, ref string message) => SupplierQueryHelper._SupplierQueryHelper.GetDatabaseSupplierQueryInfo(out info, ref message),
                (TigerSupplierQueryInfo info, ref string message) => SupplierQueryHelper._SupplierQueryHelper.SaveAnalysisSetting(info, ref message))
        {
        }

        /// <summary>
        /// Copies the loaded object into the base class's address box and web-service checkbox.
        /// </summary>
        protected override void ShowSetting(TigerSupplierQueryInfo info)
        {
            tb_Url.Text = info.SupplierQueryUrl;
            cb_webservice.Checked = info.webservice;
        }

        /// <summary>
        /// Builds a new object from the edited fields for the save delegate.
        /// </summary>
        protected override TigerSupplierQueryInfo Make(string url, bool webservice)
        {
            return new TigerSupplierQueryInfo() { SupplierQueryUrl = url, webservice = webservice };
        }
    }
}
