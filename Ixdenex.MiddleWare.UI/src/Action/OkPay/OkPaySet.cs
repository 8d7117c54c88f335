/*
 * Edits the OK pay gateway settings as one panel: the constructor adds a text field for each
 * string setting plus a checkbox for the branch switch, then hands EndFields the panel name and
 * two OkPayHelper delegates, one that reads the stored setting and one that saves it. ShowSetting
 * copies a loaded OkpaySettingInfo into the controls, and ReadSetting builds a new one from them,
 * so the two must keep the same field-to-control pairs.
 */
using System.Windows.Forms;
using Ixdenex.MiddleWare.Models.OpenToolInfo;

namespace Ixdenex.MiddleWare.UI.Action.OkPay
{
    /// <summary>
    /// 华联OK支付基础设置: the gateway settings that OkPayHelper reads and saves (the panel
    /// OkPayTab opens).
    /// </summary>
    public class OkPaySet : USettingFields<OkpaySettingInfo>
    {
        private TextBox tb_MiddleWareUrl, tb_BranchMiddleWareUrl, tb_MerchantId, tb_ClientKey, tb_ClientNo,
            tb_PayMainUrl, tb_Channel, tb_BusiType, tb_LedgerDetail;
        private CheckBox cb_OpenBranch;

        public OkPaySet()
        {
            tb_MiddleWareUrl = AddField("正式机地址");
            tb_BranchMiddleWareUrl = AddField("分支机地址");
            tb_MerchantId = AddField("商户号");
            tb_ClientKey = AddField("密钥");
            tb_ClientNo = AddField("终端号");
            tb_PayMainUrl = AddField("支付地址");
            tb_Channel = AddField("渠道");
            tb_BusiType = AddField("业务类型");
            tb_LedgerDetail = AddField("分账明细");
            cb_OpenBranch = new CheckBox() { Text = "开启分支", AutoSize = true };
            // AddField gives back only text boxes, so the bool IsOpenBranch flag gets its own
            // checkbox, built here and passed to EndFields with the read and save delegates.
            EndFields("OkPaySet", cb_OpenBranch,
                (out OkpaySettingInfo info, ref string message) => OkPayHelper._OkPayHelper.GetDatabaseSettingInfo(out info, ref message),
                (OkpaySettingInfo info, ref string message) => OkPayHelper._OkPayHelper.SaveSetting(info, ref message));
        }

        /// <summary>
        /// A null string from the stored setting leaves its box empty, because WinForms treats a
        /// null Text as an empty one.
        /// </summary>
        protected override void ShowSetting(OkpaySettingInfo info)
        {
            tb_MiddleWareUrl.Text = info.MiddleWareUrl;
            tb_BranchMiddleWareUrl.Text = info.BranchMiddleWareUrl;
            tb_MerchantId.Text = info.MerchantId;
            tb_ClientKey.Text = info.ClientKey;
            tb_ClientNo.Text = info.ClientNo;
            tb_PayMainUrl.Text = info.PayMainUrl;
            tb_Channel.Text = info.Channel;
            tb_BusiType.Text = info.BusiType;
            tb_LedgerDetail.Text = info.LedgerDetail;
            cb_OpenBranch.Checked = info.IsOpenBranch;
        }

        protected override OkpaySettingInfo ReadSetting()
        {
            // Every text is trimmed first, so spaces typed around an address, key or number are
            // never saved.
            return new OkpaySettingInfo()
            {
                MiddleWareUrl = tb_MiddleWareUrl.Text.Trim(),
                BranchMiddleWareUrl = tb_BranchMiddleWareUrl.Text.Trim(),
                MerchantId = tb_MerchantId.Text.Trim(),
                ClientKey = tb_ClientKey.Text.Trim(),
                ClientNo = tb_ClientNo.Text.Trim(),
                PayMainUrl = tb_PayMainUrl.Text.Trim(),
                Channel = tb_Channel.Text.Trim(),
                BusiType = tb_BusiType.Text.Trim(),
                LedgerDetail = tb_LedgerDetail.Text.Trim(),
                IsOpenBranch = cb_OpenBranch.Checked
            };
        }
    }
}
