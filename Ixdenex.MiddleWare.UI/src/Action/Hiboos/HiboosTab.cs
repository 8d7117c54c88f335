/*
 * A toolbar control whose two buttons switch what the host form's detail panel shows. Each click
 * passes a name to CheckControl. CheckControl shows and fills the panel child with that name and
 * hides every other child. It adds the supplied control only when no child of that name exists
 * yet.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using Tiger.Utility.DbAccess;
using Newtonsoft.Json;

namespace Ixdenex.MiddleWare.UI.Action.Hiboos
{
    /// <summary>
    /// 嗨啵配置工具栏
    /// </summary>
    public partial class HiboosTab : UserControl
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public HiboosTab()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 基本信息点击
        /// </summary>
        private void btn_base_Click(object sender, EventArgs e)
        {
            // A new editor is built on every click, but it is added only the first time. Later
            // clicks reveal the child named btn_base that was already added.
            var name = "btn_base";
            var editor = new HiboosConfigEditor();
            editor.Name = "btn_base";
            editor.Dock = DockStyle.Fill;
            this.CheckControl(name, editor);
        }

        /// <summary>
        /// 接口描述点击
        /// </summary>
        private void btn_desc_Click(object sender, EventArgs e)
        {
            // No control is supplied, so this click only reveals an existing child named btn_desc
            // and hides the rest.
            this.CheckControl("btn_desc", null);
        }

        /// <summary>
        /// 准备控件
        /// </summary>
        private void CheckControl(string name, System.Windows.Forms.Control uControl)
        {
            // Nothing happens unless panel_detail is a direct child of the form. ContainsKey looks
            // only at direct children, while Find searches nested controls.
            if (this.FindForm().Controls.ContainsKey("panel_detail"))
            {
                var form_panel = (Panel)this.FindForm().Controls.Find("panel_detail", true).First();
                foreach (var control in form_panel.Controls)
                {
                    var controlT = (Control)control;
                    if (controlT.Name == name)
                    {
                        controlT.Dock = DockStyle.Fill;
                        controlT.Visible = true;
                    }
                    else
                    {
                        controlT.Dock = DockStyle.None;
                        controlT.Visible = false;
                    }
                }
                if (!form_panel.Controls.ContainsKey(name))
                {
                    // The added control keeps the Dock and Visible it was given, because the loop
                    // has already run. Its Name must equal name, or later calls would add another
                    // copy.
                    form_panel.Controls.Add(uControl);
                }
            }
        }

    }
}
