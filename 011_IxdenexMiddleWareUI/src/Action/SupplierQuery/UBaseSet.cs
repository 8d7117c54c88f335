using System;
using System.Drawing;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Models.OpenToolInfo;

namespace Ixdenex.MiddleWare.UI.Action.SupplierQuery
{
    /// <summary>
    /// 供应链查询基础设置: the address and web-service switch that SupplierQueryHelper reads and
    /// saves (the panel USupplierQueryTab opens; missing from the first commit).
    /// </summary>
    public class UBaseSet : UserControl
    {
        private TextBox tb_SupplierQueryUrl;
        private CheckBox cb_webservice;
        private Button btn_enter;

        public UBaseSet()
        {
            InitializeComponent();
            string message = "";
            TigerSupplierQueryInfo info;
            try
            {
                if (SupplierQueryHelper._SupplierQueryHelper.GetDatabaseSupplierQueryInfo(out info, ref message))
                {
                    tb_SupplierQueryUrl.Text = info.SupplierQueryUrl;
                    cb_webservice.Checked = info.webservice;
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
            if (string.IsNullOrEmpty(tb_SupplierQueryUrl.Text.Trim()))
            {
                MessageBox.Show("地址不能为空");
                return;
            }
            string message = "";
            TigerSupplierQueryInfo info = new TigerSupplierQueryInfo()
            {
                SupplierQueryUrl = tb_SupplierQueryUrl.Text.Trim(),
                webservice = cb_webservice.Checked
            };
            if (SupplierQueryHelper._SupplierQueryHelper.SaveAnalysisSetting(info, ref message))
            {
                this.FindForm().DialogResult = DialogResult.OK;
            }
            MessageBox.Show(message);
        }

        private void InitializeComponent()
        {
            Label label = new Label() { Text = "供应链查询地址", AutoSize = true, Location = new Point(30, 33) };
            tb_SupplierQueryUrl = new TextBox() { Name = "tb_SupplierQueryUrl", Location = new Point(130, 30), Size = new Size(400, 21) };
            cb_webservice = new CheckBox() { Name = "cb_webservice", Text = "WebService", AutoSize = true, Location = new Point(130, 65) };
            btn_enter = new Button() { Name = "btn_enter", Text = "保存", Location = new Point(130, 100), Size = new Size(139, 36) };
            btn_enter.Click += btn_enter_Click;
            Controls.AddRange(new Control[] { label, tb_SupplierQueryUrl, cb_webservice, btn_enter });
            Name = "UBaseSet";
            Size = new Size(750, 533);
        }
    }
}
