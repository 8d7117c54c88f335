using System;
using System.Drawing;
using System.Windows.Forms;
using Ixdenex.MiddleWare.UI.Action.IxdenexSelfPay;

namespace Ixdenex.MiddleWare.UI.Action.TigerSelfPay
{
    /// <summary>
    /// 掌上收银基础设置: the value that IxdenexSelfPayHelper saves under hospital_setting 'ixdenex_mobile_pay'
    /// (the panel UTigerMobilePayTab opens; missing from the first commit).
    /// </summary>
    public class UBaseSet1 : UserControl
    {
        private TextBox tb_tsp;
        private Button btn_enter;

        public UBaseSet1()
        {
            Label label = new Label() { Text = "掌上收银设置", AutoSize = true, Location = new Point(30, 33) };
            tb_tsp = new TextBox() { Name = "tb_tsp", Location = new Point(130, 30), Size = new Size(400, 21) };
            btn_enter = new Button() { Name = "btn_enter", Text = "保存", Location = new Point(130, 70), Size = new Size(139, 36) };
            btn_enter.Click += btn_enter_Click;
            Controls.AddRange(new Control[] { label, tb_tsp, btn_enter });
            Name = "UBaseSet1";
            Size = new Size(750, 533);
        }

        private void btn_enter_Click(object sender, EventArgs e)
        {
            string message = "";
            if (IxdenexSelfPayHelper._scbHelper.SaveIxdenexMobilePaySetting(tb_tsp.Text.Trim(), ref message))
            {
                this.FindForm().DialogResult = DialogResult.OK;
            }
            MessageBox.Show(message);
        }
    }
}
