/*
 * Edits the UMpay gateway settings record as captioned fields in the two-column table of
 * USettingFields. The constructor adds each field, then EndFields loads the stored record through
 * UMpayHelper._UMPayHelper and shows it with ShowSetting. On 保存, ReadSetting builds a new record
 * from the controls, and the same helper saves it. Every control must exist before EndFields runs,
 * because that call loads and shows the record at once.
 */
using System.Windows.Forms;
using Ixdenex.MiddleWare.Models.OpenToolInfo;

namespace Ixdenex.MiddleWare.UI.Action.UMpay
{
    /// <summary>
    /// 移动和包支付基础设置: the gateway settings that UMpayHelper reads and saves (the panel
    /// UUMpayTab opens).
    /// </summary>
    public class UMPaySet : USettingFields<UMPaySettingInfo>
    {
        /// <summary>
        /// Each text box holds one string of the record. ReadSetting trims them, so leading or
        /// trailing spaces are never saved.
        /// </summary>
        private TextBox tb_MiddleWareUrl, tb_BranchMiddleWareUrl, tb_Type, tb_MerchantId, tb_DataKey, tb_PrivateKeyPath, tb_PublicKeyPath, tb_MainUrl, tb_GetDetailUrl, tb_SubmitOrderPayCode, tb_QueryOrderCode, tb_RefundOrderCode, tb_ReverseOrderCode, tb_Channel;
        private NumericUpDown nud_WaitTime;
        private ComboBox cmb_encoder;
        private CheckBox cb_OpenBranch;

        /// <summary>
        /// Fields appear in the order AddField is called, one row each, caption on the left.
        /// </summary>
        public UMPaySet()
        {
            tb_MiddleWareUrl = AddField("正式机地址");
            tb_BranchMiddleWareUrl = AddField("分支机地址");
            tb_Type = AddField("类型");
            tb_MerchantId = AddField("商户号");
            tb_DataKey = AddField("密钥");
            tb_PrivateKeyPath = AddField("私钥路径");
            tb_PublicKeyPath = AddField("公钥路径");
            tb_MainUrl = AddField("支付地址");
            tb_GetDetailUrl = AddField("明细地址");
            tb_SubmitOrderPayCode = AddField("下单代码");
            tb_QueryOrderCode = AddField("查询代码");
            tb_RefundOrderCode = AddField("退款代码");
            tb_ReverseOrderCode = AddField("撤销代码");
            tb_Channel = AddField("渠道");
            // The minimum stays at the default 0. A stored WaitTime outside 0 to 3600 makes
            // ShowSetting throw, and Bind then shows its load-failure message instead of the
            // record.
            nud_WaitTime = AddField("等待时间", new NumericUpDown() { Maximum = 3600 });
            cmb_encoder = AddField("编码", new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList });
            cmb_encoder.Items.AddRange(new object[] { "utf-8", "gb2312", "gbk" });
            // The branch switch takes no caption: EndFields places it below the captioned fields,
            // just before 保存.
            cb_OpenBranch = new CheckBox() { Text = "开启分支", AutoSize = true };
            EndFields("UMPaySet", cb_OpenBranch,
                (out UMPaySettingInfo umpay, ref string message) => UMpayHelper._UMPayHelper.GetDatabaseSettingInfo(out umpay, ref message),
                (UMPaySettingInfo umpay, ref string message) => UMpayHelper._UMPayHelper.SaveSetting(umpay, ref message));
        }

        protected override void ShowSetting(UMPaySettingInfo umpay)
        {
            tb_MiddleWareUrl.Text = umpay.MiddleWareUrl;
            tb_BranchMiddleWareUrl.Text = umpay.BranchMiddleWareUrl;
            tb_Type.Text = umpay.Type;
            tb_MerchantId.Text = umpay.MerchantId;
            tb_DataKey.Text = umpay.DataKey;
            tb_PrivateKeyPath.Text = umpay.PrivateKeyPath;
            tb_PublicKeyPath.Text = umpay.PublicKeyPath;
            tb_MainUrl.Text = umpay.MainUrl;
            tb_GetDetailUrl.Text = umpay.GetDetailUrl;
            tb_SubmitOrderPayCode.Text = umpay.SubmitOrderPayCode;
            tb_QueryOrderCode.Text = umpay.QueryOrderCode;
            tb_RefundOrderCode.Text = umpay.RefundOrderCode;
            tb_ReverseOrderCode.Text = umpay.ReverseOrderCode;
            tb_Channel.Text = umpay.Channel;
            nud_WaitTime.Value = umpay.WaitTime;
            // A record without an encoding shows an empty choice rather than reading WebName from
            // null.
            cmb_encoder.Text = umpay.Encoding == null ? "" : umpay.Encoding.WebName;
            cb_OpenBranch.Checked = umpay.IsOpenBranch;
        }

        protected override UMPaySettingInfo ReadSetting()
        {
            // Nothing is checked here, so a record is always returned and passed to save. When no
            // encoding is chosen, GetEncoding receives an empty name and throws, and the 保存
            // handler shows its save-failure message without saving. The count's decimal value is
            // cast to int.
            return new UMPaySettingInfo()
            {
                MiddleWareUrl = tb_MiddleWareUrl.Text.Trim(),
                BranchMiddleWareUrl = tb_BranchMiddleWareUrl.Text.Trim(),
                Type = tb_Type.Text.Trim(),
                MerchantId = tb_MerchantId.Text.Trim(),
                DataKey = tb_DataKey.Text.Trim(),
                PrivateKeyPath = tb_PrivateKeyPath.Text.Trim(),
                PublicKeyPath = tb_PublicKeyPath.Text.Trim(),
                MainUrl = tb_MainUrl.Text.Trim(),
                GetDetailUrl = tb_GetDetailUrl.Text.Trim(),
                SubmitOrderPayCode = tb_SubmitOrderPayCode.Text.Trim(),
                QueryOrderCode = tb_QueryOrderCode.Text.Trim(),
                RefundOrderCode = tb_RefundOrderCode.Text.Trim(),
                ReverseOrderCode = tb_ReverseOrderCode.Text.Trim(),
                Channel = tb_Channel.Text.Trim(),
                WaitTime = (int)nud_WaitTime.Value,
                Encoding = System.Text.Encoding.GetEncoding(cmb_encoder.Text),
                IsOpenBranch = cb_OpenBranch.Checked
            };
        }
    }
}
