using System;
using System.Drawing;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Models.OpenToolInfo;

namespace Ixdenex.MiddleWare.UI.Action.UMpay
{
    /// <summary>
    /// 移动和包支付基础设置: the gateway settings that UMpayHelper reads and saves (the panel
    /// UUMpayTab opens; missing from the first commit).
    /// </summary>
    public class UMPaySet : UserControl
    {
        private TableLayoutPanel table;
        private TextBox tb_MiddleWareUrl, tb_BranchMiddleWareUrl, tb_Type, tb_MerchantId, tb_DataKey, tb_PrivateKeyPath, tb_PublicKeyPath, tb_MainUrl, tb_GetDetailUrl, tb_SubmitOrderPayCode, tb_QueryOrderCode, tb_RefundOrderCode, tb_ReverseOrderCode, tb_Channel;
        private NumericUpDown nud_WaitTime;
        private ComboBox cmb_encoder;
        private CheckBox cb_OpenBranch;
        private Button btn_enter;

        public UMPaySet()
        {
            InitializeComponent();
            string message = "";
            UMPaySettingInfo umpay;
            try
            {
                if (UMpayHelper._UMPayHelper.GetDatabaseSettingInfo(out umpay, ref message))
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
                    cmb_encoder.Text = umpay.Encoding == null ? "" : umpay.Encoding.WebName;
                    cb_OpenBranch.Checked = umpay.IsOpenBranch;
                }
                else
                {
                    MessageBox.Show(message);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("初始化数据库配置信息失败，详细信息如下：" + ex.ToString());
            }
        }

        private void btn_enter_Click(object sender, EventArgs e)
        {
            string message = "";
            try
            {
                UMPaySettingInfo umpay = new UMPaySettingInfo()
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
                if (UMpayHelper._UMPayHelper.SaveSetting(umpay, ref message))
                {
                    this.FindForm().DialogResult = DialogResult.OK;
                }
                MessageBox.Show(message);
            }
            catch (Exception ex)
            {
                MessageBox.Show("保存数据库配置信息失败，详细信息如下：" + ex.ToString());
            }
        }

        private TextBox AddField(string caption)
        {
            TextBox tb = new TextBox() { Width = 400 };
            table.Controls.Add(new Label() { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(tb);
            return tb;
        }

        private void InitializeComponent()
        {
            table = new TableLayoutPanel() { ColumnCount = 2, Dock = DockStyle.Fill, AutoScroll = true };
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
            nud_WaitTime = new NumericUpDown() { Maximum = 3600 };
            table.Controls.Add(new Label() { Text = "等待时间", AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(nud_WaitTime);
            cmb_encoder = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList };
            cmb_encoder.Items.AddRange(new object[] { "utf-8", "gb2312", "gbk" });
            table.Controls.Add(new Label() { Text = "编码", AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(cmb_encoder);
            cb_OpenBranch = new CheckBox() { Text = "开启分支", AutoSize = true };
            btn_enter = new Button() { Name = "btn_enter", Text = "保存", Size = new Size(139, 36) };
            btn_enter.Click += btn_enter_Click;
            table.Controls.Add(cb_OpenBranch);
            table.Controls.Add(btn_enter);
            Controls.Add(table);
            Name = "UMPaySet";
            Size = new Size(750, 533);
        }
    }
}
