/*
 * Builds the tab strip of buttons that switches which settings page fills a shared panel on the
 * host form. On load, a choice dialog decides whether the pan_koubei buttons or the pan_alipay
 * buttons are shown, and that group's first page opens. Each button handler builds its page, names
 * it and passes it to CheckControl. CheckControl shows the page whose name matches, hides the
 * others, and adds the new page only when no page of that name is already there.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    public partial class UAlipayTab : UserControl
    {
        public UAlipayTab()
        {
            // Must run before the appearance call so the buttons and panels exist when it styles
            // them.
            InitializeComponent();
            Utils.UI.UAppearance.SetTabCtrl(this);
        }

        #region 支付宝事件

        void btn_base_Click(object sender, EventArgs e)
        {
            string uiName = "btn_new_alipay_base";
            UBaseSet uctrl = new UBaseSet();
            uctrl.Name = uiName;
            uctrl.Dock = DockStyle.Fill;
            // The base page gets the shop query handler as its next step.
            uctrl.NextAction = btn_quryShop_Click;
            CheckControl(uiName, uctrl);
        }

        void btn_uploadImage_Click(object sender, EventArgs e)
        {
            string uiName = "btn_uploadImage";
            UUpLoadImage uctrl = new UUpLoadImage();
            uctrl.Name = uiName;
            uctrl.Dock = DockStyle.Fill;
            uctrl.NextAction = btn_uploadImage_Click;
            CheckControl(uiName, uctrl);
        }


        void btn_createShop_Click(object sender, EventArgs e)
        {
            string uiName = "btn_createShop";
            UCreateShop uctrl = new UCreateShop();
            uctrl.Name = uiName;
            uctrl.Dock = DockStyle.Fill;
            CheckControl(uiName, uctrl);
        }

        void btn_save_Click(object sender, EventArgs e)
        {
            string msg = "";
            //重新加载缓存
            AlipayHelper._AlipayHelper.SetAlipayCacheData();
            if (AlipayHelper._AlipayHelper.SaveAlipaySetting(ref msg))
            {
                MessageBox.Show("保存成功");
                // Setting DialogResult on the host form closes it when it was shown as a dialog.
                this.FindForm().DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(msg);
            }
        }

        void btn_queryOption_Click(object sender, EventArgs e)
        {
            string uiName = "btn_queryOption";
            UQueryOption uctrl = new UQueryOption();
            uctrl.Name = uiName;
            uctrl.Dock = DockStyle.Fill;
            CheckControl(uiName, uctrl);
        }

        void btn_quryShop_Click(object sender, EventArgs e)
        {
            string uiName = "btn_quryShop";
            UQueryShop uctrl = new UQueryShop();
            uctrl.Name = uiName;
            uctrl.Dock = DockStyle.Fill;
            CheckControl(uiName, uctrl);
        }

        /// <summary>
        /// A page is built on every click, but the new instance is added only on first use, so any
        /// state it had on the earlier visit is kept.
        /// </summary>
        void CheckControl(string name, Control uControl)
        {
            Panel p;
            // ContainsKey checks only the form's direct children, while Find with true also
            // searches nested ones, so the panel used is the first match found.
            if (!this.FindForm().Controls.ContainsKey("pan_koubei"))
                return;
            p = (Panel)this.FindForm().Controls.Find("pan_koubei", true).First();
            foreach (Control c in p.Controls)
            {
                if (c.Name == name)
                {
                    c.Visible = true;
                    c.Dock = DockStyle.Fill;
                }
                else
                {
                    c.Visible = false;
                    c.Dock = DockStyle.None;
                }
            } 
            // Runs after the loop, so a page added here is never hidden by it and keeps the Fill
            // dock its caller set.
            if (!p.Controls.ContainsKey(name))
                p.Controls.Add(uControl);
        }

        #endregion

        void btn_desc_Click(object sender, EventArgs e)
        {
            // No new page is given here, so this only shows a child already named app_Desc and
            // hides all others.
            CheckControl("app_Desc", null);
        }

        void btn_new_base_Click_Click(object sender, EventArgs e)
        {
            string uiName = "btn_new_base_Click";
            UBaseSet2 uctrl = new UBaseSet2();
            uctrl.Name = uiName;
            uctrl.Dock = DockStyle.Fill;
            uctrl.NextAction = null;
            CheckControl(uiName, uctrl);
        }

        private void UAlipayTab_Load(object sender, EventArgs e)
        {
            FrmCheckAlipayType fc = new FrmCheckAlipayType();
            // OK with the koubei flag shows the pan_koubei group, and OK without it shows
            // pan_alipay. Any other result closes the host form.
            if (fc.ShowDialog() == DialogResult.OK)
            {
                if (fc.isCheckKouBeiPay)
                {
                    pan_alipay.Visible = false;
                    pan_koubei.Visible = true;
                    // The chosen panel is moved to the left edge, since the designer places
                    // pan_alipay to the right of pan_koubei.
                    pan_koubei.Location = new Point(0, 0);
                    btn_base_Click(null, null);
                }
                else
                {
                    pan_alipay.Visible = true; 
                    pan_koubei.Visible = false;
                    pan_alipay.Location = new Point(0, 0);
                    btn_new_base_Click_Click(null, null);
                }
            }
            else
            {
                MessageBox.Show("请检查菜单设置");
                this.FindForm().Close();
                return;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            CheckControl("app_Desc", null);
        }

        private void btn_fq_seller_Click(object sender, EventArgs e)
        {
            string uiName = "btn_fq_seller";
            UFQSellerSet uctrl = new UFQSellerSet();
            uctrl.Name = uiName;
            uctrl.Dock = DockStyle.Fill;
            CheckControl(uiName, uctrl);
        }
    }
}
