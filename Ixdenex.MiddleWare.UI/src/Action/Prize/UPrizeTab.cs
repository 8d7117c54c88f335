/*
 * A tab bar that switches which view fills the host form's "pnlRight" panel. Each button passes a
 * view name to CheckControl, which shows the child with that name, hides and undocks the rest, and
 * adds the given control if no child has the name. On load, the form closes when none of three
 * payment options is set; the load then opens the base-settings view.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.ServiceModel;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Business;
using AopSdk;


namespace Ixdenex.MiddleWare.UI.Action.Prize
{
    public partial class UPrizeTab : UserControl
    {
        public UPrizeTab()
        {
            InitializeComponent();
        }

        private void btn_base_Click(object sender, EventArgs e)
        {
            try
            {   //检测API链接是否有设置
                string h5ShowUrl = GlobalHelper._Global.GetSysOptionValue("PayRealURL", "");
                // The base view needs "PayRealURL" itself, so an empty value or the literal
                // "NotSet" stops here before the view is built.
                if (string.IsNullOrEmpty(h5ShowUrl) || h5ShowUrl == "NotSet") { MessageBox.Show("没有设置好API链接无法使用积分！"); return; }
                object c = "CPuBaseSet";
                CheckControl(c as string, new UBaseSet()
                {
                    Name = "CPuBaseSet",
                    Dock = DockStyle.Fill

                });
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 检测Panel是否有指定的Control,如果有就显示,如果没有就添加uControl
        /// </summary>
        /// <param name="name">要显示的Control的Name</param>
        /// <param name="uControl">如果不存在就添加的Control</param>
        private void CheckControl(string name, Control uControl)
        {
            Panel pnl;
            // ContainsKey checks only the form's direct children, while Find below searches nested
            // controls, so the panel must sit directly on the form or nothing changes.
            if (!this.FindForm().Controls.ContainsKey("pnlRight"))
                return;
            pnl = (Panel)this.FindForm().Controls.Find("pnlRight", true).First();
            foreach (Control c in pnl.Controls)
            {
                if (c.Name == name)
                {
                    c.Dock = DockStyle.Fill;
                    c.Visible = true;
                }
                else
                {
                    c.Dock = DockStyle.None;
                    c.Visible = false;
                }
            }
            // A newly added control is not hidden by the loop above, so it shows on first use as
            // well.
            if (!pnl.Controls.ContainsKey(name))
            {
                pnl.Controls.Add(uControl);
            }
        }

        private void btn_desc_Click(object sender, EventArgs e)
        {
            // With null, this view appears only if a control named "CPuDesc" is already in the
            // panel, though every other child is hidden either way.
            CheckControl("CPuDesc", null);
        }

        private void UIntegralPayTab_Load(object sender, EventArgs e)
        {
            try
            {
                // Unlike the base button, this check stops the load only when all three options
                // are empty.
                if (string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("PayRealURL", "")) && string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("PayArun", "")) && string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("DongDianParameter", "")))
                {
                    MessageBox.Show("没有设置好API链接无法使用积分！");
                    this.FindForm().Close();
                }
                // The base view opens by default, and the handler ignores its null arguments.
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
