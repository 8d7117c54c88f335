/*
 * Switches sub-pages in the host form's "pl_Tab" panel when the two buttons are clicked, and opens
 * on base settings when loaded. CheckControl finds that panel, shows and fill-docks the child
 * whose Name matches, hides the rest, and adds the given control only when no child has that name.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.TigerPay
{
    public partial class UTigerPayTab : UserControl
    {
        public UTigerPayTab()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 基础设置
        /// </summary>
        private void btn_base_Click(object sender, EventArgs e)
        {
            string name = "UBaseSet";
            // A fresh UBaseSet is built on every click, but CheckControl adds it only the first
            // time.
            UBaseSet aUBaseSet = new UBaseSet();
            aUBaseSet.Name = "UBaseSet";
            aUBaseSet.Dock = DockStyle.Fill;
            CheckControl(name, aUBaseSet);
        }
        /// <summary>
        /// 检查控件
        /// </summary>
        private void CheckControl(string name, Control uControl)
        {
            Panel pl_Tab = null;
            //检查是否已经创建了
            if (this.FindForm().Controls.ContainsKey("pl_Tab"))
            {
                // ContainsKey checks only the form's direct children, while Find with true
                // searches the whole control tree.
                pl_Tab = (Panel)this.FindForm().Controls.Find("pl_Tab", true).First();
            }
            else
            {
                // Without the panel, nothing is shown or created.
                return;
            }
            //遍历panel下控件置顶
            foreach (Control control in pl_Tab.Controls)
            {
                if (control.Name == name)
                {
                    control.Dock = DockStyle.Fill;
                    control.Visible = true;
                    continue;
                }
                else
                {
                    control.Dock = DockStyle.None;
                }
                control.Visible = false;
            }
            //如果panel里面没有指定的，则创建
            if (!pl_Tab.Controls.ContainsKey(name))
            {
                pl_Tab.Controls.Add(uControl);
            }
        }

        /// <summary>
        /// 服务说明
        /// </summary>
        private void btn_desc_Click(object sender, EventArgs e)
        {
            // With null, the UDescSet page appears only if the panel already holds one.
            CheckControl("UDescSet", null);
        }


        private void UTigerPayTab_Load(object sender, EventArgs e)
        {
            // Selects base settings as soon as the control loads.
            btn_base_Click(null,null);
        }
    }
}
