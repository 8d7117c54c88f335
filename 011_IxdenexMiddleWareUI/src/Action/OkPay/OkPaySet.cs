using System;
using System.Drawing;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Models.OpenToolInfo;

namespace Ixdenex.MiddleWare.UI.Action.OkPay
{
    /// <summary>
    /// 华联OK支付基础设置: the gateway settings that OkPayHelper reads and saves (the panel
    /// OkPayTab opens; missing from the first commit).
    /// </summary>
    public class OkPaySet : UserControl
    {
        private TableLayoutPanel table;
        private TextBox tb_MiddleWareUrl, tb_BranchMiddleWareUrl, tb_MerchantId, tb_ClientKey, tb_ClientNo,
            tb_PayMainUrl, tb_Channel, tb_BusiType, tb_LedgerDetail;
        private CheckBox cb_OpenBranch;
        private Button btn_enter;

        public OkPaySet()
        {
            InitializeComponent();
            string message = "";
            OkpaySettingInfo info;
            try
            {
                if (OkPayHelper._OkPayHelper.GetDatabaseSettingInfo(out info, ref message))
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
            OkpaySettingInfo info = new OkpaySettingInfo()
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
            string message = "";
            if (OkPayHelper._OkPayHelper.SaveSetting(info, ref message))
            {
                this.FindForm().DialogResult = DialogResult.OK;
            }
            MessageBox.Show(message);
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
            tb_MerchantId = AddField("商户号");
            tb_ClientKey = AddField("密钥");
            tb_ClientNo = AddField("终端号");
            tb_PayMainUrl = AddField("支付地址");
            tb_Channel = AddField("渠道");
            tb_BusiType = AddField("业务类型");
            tb_LedgerDetail = AddField("分账明细");
            cb_OpenBranch = new CheckBox() { Text = "开启分支", AutoSize = true };
            btn_enter = new Button() { Name = "btn_enter", Text = "保存", Size = new Size(139, 36) };
            btn_enter.Click += btn_enter_Click;
            table.Controls.Add(cb_OpenBranch);
            table.Controls.Add(btn_enter);
            Controls.Add(table);
            Name = "OkPaySet";
            Size = new Size(750, 533);
        }
    }
}
