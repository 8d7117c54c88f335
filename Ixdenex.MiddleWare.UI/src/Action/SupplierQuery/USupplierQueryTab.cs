/*
 * A tab strip whose buttons choose which child of the parent form's "pan_form" panel is shown.
 * CheckControl shows and fills the child whose Name matches, hides and undocks every other child,
 * and adds the given control only when no child has that name. On load the base-data view is
 * selected.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.SupplierQuery
{
    public partial class USupplierQueryTab : UserControl
    {
        public USupplierQueryTab()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 基础资料
        /// </summary>
        private void btn_base_Click(object sender, EventArgs e) {
            // CheckControl matches on this name, so later clicks reuse the first instance and the
            // new one is not added.
            var name = "Tab";
            UBaseSet uBaseSet1 = new UBaseSet();
            uBaseSet1.Name = name;
            uBaseSet1.Dock = DockStyle.Fill;
            CheckControl(name, uBaseSet1);
        }

        /// <summary>
        /// 检查当前窗口内容是否有该档案信息
        /// 没有则生产
        /// </summary>
        private void CheckControl(string name,Control uControl) {
            var parentForm = FindForm();

            // ContainsKey checks only direct children, so the panel must sit directly on the form
            // or nothing changes.
            if (!parentForm.Controls.ContainsKey("pan_form"))
            {
                return;
            }

            var form = (Panel)(parentForm.Controls.Find("pan_form", true).First());

            foreach (var control in form.Controls)
            {
                if (((Control)control).Name == name)
                {
                    ((Control)control).Dock = DockStyle.Fill;
                    ((Control)control).Visible = true;
                }
                else
                {
                    ((Control)control).Dock = DockStyle.None;
                    ((Control)control).Visible = false;
                }
            }

            //如果没有没有找到控件
            if (!form.Controls.ContainsKey(name))
            {
                // The control is added after the loop, so it keeps the Fill dock set by the
                // caller.
                form.Controls.Add(uControl);
            }
        }

        /// <summary>
        /// 操作说明
        /// </summary>
        private void btn_desc_Click(object sender, EventArgs e) {
            CheckControl("UUserDesc", null);
        }

        private void USupplierQueryTab_Load(object sender, EventArgs e)
        {
            this.btn_base_Click(null, null);
        }
    }
}
