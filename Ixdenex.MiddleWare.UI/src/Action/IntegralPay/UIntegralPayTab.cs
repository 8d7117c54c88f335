/*
 * Two tab buttons switch which view fills the form's "plul_work" panel, after system options for
 * integral deduction are checked. On load the options are validated, closing the form when none is
 * set, and then the base view opens. Each button hides every other panel child and shows or adds
 * its own view.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.UI.Action.IntegralPay
{
    public partial class UIntegralPayTab : UserControl
    {
        public UIntegralPayTab()
        {
            InitializeComponent();
        }
        private void btn_base_Click(object sender, EventArgs e)
        {
            try
            {
                var IntegralPayMode = GlobalHelper._Global.GetSysOptionValue("积分扣款方式", "");
                var selectValueStr3 = GlobalHelper._Global.GetSysOptionValue("门诊收费是否显示本地积分扣款录入框", "");
                // The deduction-mode setting is required only when the local-entry display option
                // is not exactly "是"; an empty value counts as not "是".
                if (string.IsNullOrEmpty(selectValueStr3) || selectValueStr3 != "是")
                {
                    if (IntegralPayMode == "")
                    {
                        MessageBox.Show("请设置机构积分扣款方式");
                        return;
                    }
                }
                // A new UBaseSet is built on every click, but CheckControl adds it only when the
                // panel has no child of that name, so later clicks show the first one.
                UBaseSet Econtent1 = new UBaseSet();
                Econtent1.Name = "UBaseSet";
                Econtent1.Dock = DockStyle.Fill;

                CheckControl("UBaseSet", Econtent1);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }
        private void CheckControl(string name, Control uControl)
        {
            // ContainsKey checks only the form's direct children, while Find also searches nested
            // ones; without the panel nothing happens.
            if (this.FindForm().Controls.ContainsKey("plul_work"))
            {
                Panel ppp = (Panel)this.FindForm().Controls.Find("plul_work", true).First();

                foreach (Control control in ppp.Controls)
                {
                    if (control.Name == name)
                    {
                        control.Dock = DockStyle.Fill;
                        control.Visible = true;
                    }
                    else
                    {
                        control.Dock = DockStyle.None;
                        control.Visible = false;
                    }
                }
                // The control is added after the loop, so it keeps the Fill docking its caller
                // set.
                if (!ppp.Controls.ContainsKey(name))
                    ppp.Controls.Add(uControl);
            }
        }

        private void btn_desc_Click(object sender, EventArgs e)
        {
            // No control is passed, so this depends on a child named uIntegralPayTabConfig already
            // being in the panel.
            CheckControl("uIntegralPayTabConfig", null);
        }

        private void UIntegralPayTab_Load(object sender, EventArgs e)
        {
            try
            {
                // The form closes only when the window-mode option and both fallback options are
                // all empty.
                if (string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("开窗积分扣款方式", "")))
                {
                    if (string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("积分来源", ""))
                        && string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("积分扣款设置", "")))
                    {
                        MessageBox.Show("请设置机构积分扣款方式");
                        this.FindForm().Close();
                    }
                }
                // Null arguments are fine because the handler never reads sender or e.
                btn_base_Click(null, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                this.FindForm().Close();
            }

        }

    }
}
