/*
 * Shows a paged list of shop entries fetched through AlipayHelper, and lets the user bind a shop
 * alias to an external store number or change that number. On load, the branch combo is filled
 * first, then a worker thread requests page 1 and marshals BindData back to the UI thread; the
 * page buttons make the same GetAlipayShopID call directly on the UI thread. Every page request
 * writes into the shared Branchs, CurrentPage and SumPage fields through ref, and BindData only
 * reads them, so binding must follow a finished request. The bind and edit buttons read tb_shopID,
 * tb_store_id and the combo's selected value, and ask for confirmation before calling the helper.
 * The image and map pickers write the value returned by their dialog back into a text box.
 */
using AopSdk;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using Tiger.Utility;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    public partial class UQueryShop : UserControl
    {
        #region 私有数据成员
       
        /// <summary>
        /// Filled by GetAlipayShopID through ref on every page request, then shown by BindData.
        /// </summary>
        List<string> Branchs = new List<string>();

        /// <summary>
        /// Kept as text because GetAlipayShopID returns the paging values as strings and they go
        /// straight into the label format.
        /// </summary>
        string CurrentPage = "1";

        /// <summary>
        /// Total page count as text, filled by the same GetAlipayShopID call as CurrentPage and
        /// used as the second value in the page label.
        /// </summary>
        string SumPage = "1";

        /// <summary>
        /// Error text shared by OnLoadData, btn_Save_Click and btn_edit_Click, each of which passes
        /// it by ref. The three paging handlers declare a local of their own, so they never change
        /// this field.
        /// </summary>
        string message = "";
        #endregion

        /// <summary>
        /// Filled by GetBranchList during Load and then used as the DataSource of cmb_store_id, so
        /// the edit handler's SelectedValue comes from this list.
        /// </summary>
        System.Collections.Generic.List<Ixdenex.MiddleWare.Models.ListSource> _LocalhostBranchs = new System.Collections.Generic.List<Ixdenex.MiddleWare.Models.ListSource>();

        bool isOtherISV;

       
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public UQueryShop()
        {
            // Must run before anything else in the constructor, because it creates every control
            // and wires the Click and Load handlers used below.
            InitializeComponent();

            // Only warns. The control still builds, and platform calls made later report their own
            // errors.
            if (AlipayHelper._AlipayHelper._AlipayInfo == null || string.IsNullOrEmpty(AlipayHelper._AlipayHelper._AlipayInfo.AlipayPID) || string.IsNullOrEmpty(AlipayHelper._AlipayHelper._AlipayInfo.Token))
            {
                MessageBox.Show("支付宝PID或Token未配置");
            }

        }

        /// <summary>
        /// 上一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_onPage_Click(object sender, EventArgs e)
        {
            // The tb_page mask allows digits only, and the designer starts it at "1". The previous
            // page is taken relative to the number typed there, not to CurrentPage; once fetched,
            // the page box moves to it and BindData shows it.
            int pageindex= int.Parse(tb_page.Text);
            // Page 1 has no previous page, so no request is sent.
            if (pageindex == 1)
            {
                return;
            }
            // This local hides the message field, so a failed page request shows its own text and
            // leaves the shared field as it was.
            string message = "";
            // Branchs is passed by ref, so the helper may swap the list object or set it to null.
            // BindData copes with a null list.
            if (AlipayHelper._AlipayHelper.GetAlipayShopID(pageindex - 1, ref Branchs, ref CurrentPage,ref SumPage, ref message))

            {
                // The page box is rewritten only after a successful fetch. For example, with "3"
                // in the box, a failed request for page 2 leaves "3" there.
                tb_page.Text = (pageindex - 1).ToString();
                BindData();
            }
            else
            {
                // On failure nothing is rebound, so the list keeps showing whatever was fetched
                // last.
                MessageBox.Show(message);
            }
        }
        /// <summary>
        /// 下一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_nextPage_Click(object sender, EventArgs e)
        {
            // The next page is tb_page plus one. The upper bound is left to GetAlipayShopID, which
            // reports failure through its message; once fetched, the page box moves to it and
            // BindData shows it.
            int pageindex = int.Parse(tb_page.Text);
           

            string message = "";
            // For example, "3" in the page box asks for page 4, and "4" is written back only if
            // the helper returns true.
            if (AlipayHelper._AlipayHelper.GetAlipayShopID(pageindex + 1, ref Branchs, ref CurrentPage, ref SumPage, ref message))

            {
                // Because the new number comes from the parsed box value, the next click builds on
                // this one: 4 leads to 5, and so on.
                tb_page.Text = (pageindex + 1).ToString();
                BindData();
            }
            else
            {
                MessageBox.Show(message);
            }
        }
        /// <summary>
        /// 跳转页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_jumpPage_Click(object sender, EventArgs e)
        {
            // Requests exactly the typed page number; the fetched page is shown by BindData.
            int pageindex = int.Parse(tb_page.Text);

            string msg = "";
            // Unlike the previous and next handlers, this one uses a local named msg.
            if (AlipayHelper._AlipayHelper.GetAlipayShopID(pageindex, ref Branchs, ref CurrentPage, ref SumPage, ref msg))

            {
                // The page box already holds the requested number, so it is not rewritten here.
                BindData();
            }
            else
            {
                MessageBox.Show(msg);
            }
        }
        private void cmb_category3_SelectedIndexChanged(object sender, EventArgs e)
        { }
        //列表加载事件
        private delegate void OnLoadDataHandler();
        /// <summary>
        /// Wraps BindData so that Invoke can run it on the thread that owns the control.
        /// </summary>
        private delegate void BindDataHandler();

        /// <summary>
        /// Runs on a worker thread started by the Load handler and the refresh button. The first
        /// page is always fetched here, whatever page number tb_page holds.
        /// </summary>
        private void OnLoadData()
        {
            // A single try covers both the request and the Invoke. An exception on this worker
            // thread would otherwise go unhandled and end the process.
            try
            {

                // Uses the shared message field, and a failure does not stop the binding below.
                // Whatever Branchs and the page fields hold afterwards is still shown.
                if (!AlipayHelper._AlipayHelper.GetAlipayShopID(1,ref Branchs, ref CurrentPage, ref SumPage, ref message))
                {
                    MessageBox.Show(message);
                }

                // Invoke needs a window handle. The check skips binding when the host form has no
                // handle yet, so the list stays empty until the next refresh.
                if (this.FindForm().IsHandleCreated)
                {
                    // ListView and Label must only be touched on the UI thread, so the binding is
                    // marshalled there rather than done on this worker thread.
                    this.Invoke(new BindDataHandler(BindData));
                }
            }
            catch (Exception ex)
            {
                // This MessageBox, like the one above, is shown from the worker thread, not the UI
                // thread.
                MessageBox.Show(ex.ToString());
            }
        }

        #region 分公司图片选择处理

        /// <summary>
        /// Shared click handler for image-picker buttons. The target text box name is found by
        /// replacing the button's first three characters with "tb". For example, "btn_logo_image"
        /// maps to "tb_logo_image".
        /// </summary>
        private void ChooseImage_Click(object sender, EventArgs e)
        {
            // Every picker button that uses this handler must follow the naming rule, so that
            // cutting its first three characters and adding "tb" gives the name of a sibling text
            // box.
            Button btn = sender as Button;
            // The search covers only groupBox1's direct children. A text box nested in groupBox3
            // or groupBox2 is not found.
            Control[] controls = this.groupBox1.Controls.Find("tb" + btn.Name.Substring(3, btn.Name.Length - 3), false);
            if (controls == null)
            {
                // The text shown is the button name without its first three characters, not the
                // full name of the text box that was looked for.
                MessageBox.Show("在控件找不到" + btn.Name.Substring(3, btn.Name.Length - 3));
                return;
            }
            // Find returns an empty array, not null, when nothing matches. This check is what
            // stops the controls[0] access below.
            if (controls.Count() == 0)
            {
                MessageBox.Show("在控件找不到" + btn.Name.Substring(3, btn.Name.Length - 3));
                return;
            }
            // The dialog opens with the box's current text, so an image picked earlier appears as
            // the starting value.
            FrmImageChoose frmImageChoose = new FrmImageChoose(controls[0].Text, false);
            if (frmImageChoose.ShowDialog() == DialogResult.OK)
            {
                // The box is read-only, so this dialog is the only path shown that changes its
                // value.
                controls[0].Text = frmImageChoose.ImageVal;
            }
        }



        private void btn_longitudeAndlatitude_Click(object sender, EventArgs e)
        {
            // When no position has been picked yet, the map opens at this fixed longitude,latitude
            // pair.
            FrmMap frmMap = new FrmMap(!string.IsNullOrEmpty(tb_longitudeAndlatitude.Text) ? tb_longitudeAndlatitude.Text : "131.14553,31.76831");

            // The text box changes only when the map dialog returns OK. Cancelling keeps the
            // earlier point, or keeps it empty.
            if (frmMap.ShowDialog() == DialogResult.OK)
            {

                tb_longitudeAndlatitude.Text = frmMap.Point;
            }

        }
        private void rtb_audit_images_Click(object sender, EventArgs e)
        {
            // Same pattern as ChooseImage_Click, but the target is fixed and the second
            // constructor argument is true instead of false.
            FrmImageChoose frmImageChoose = new FrmImageChoose(rtb_audit_images.Text, true);

            if (frmImageChoose.ShowDialog() == DialogResult.OK)
            {

                rtb_audit_images.Text = frmImageChoose.ImageVal;
            }
        }
        #endregion

        /// <summary>
        /// Called on the UI thread. It rebuilds the shop list from Branchs and the page label from
        /// CurrentPage and SumPage.
        /// </summary>
        void BindData()
        {
            // The list is cleared first so each page replaces the previous one instead of adding
            // to it. A null Branchs leaves the list empty.
            listView1.Items.Clear();
            // Items is already cleared above, so when Branchs is null the list stays empty but the
            // page label below is still updated.
            if (Branchs!=null)
            {
                foreach (string item in Branchs)
                {
                    // Each string becomes one item whose text is that string, listed in the order
                    // the helper returned them.
                    listView1.Items.Add(item);
                }
            }

            // The label's Tag keeps the format template because Text is overwritten on every bind.
            // For example, CurrentPage "2" and SumPage "5" give "当前第2页/共5页".
            this.lb_pageinfo.Text = string.Format(lb_pageinfo.Tag.ToString(), CurrentPage, SumPage);
        }

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmQueryAlipayShop_Load(object sender, EventArgs e)
        {
            try
            {
                // Filled only on failure, and it is never shown, since no branch exists for a
                // false result.
                string msg = "";
                // Fills the branch combo before the shop list loads. If GetBranchList returns
                // false, the combo stays unbound and msg is not shown.
                if (AlipayHelper._AlipayHelper.GetBranchList(ref _LocalhostBranchs,ref msg))
                {
                    // Each ListSource item shows its "key" and gives its "value" as the external
                    // store number read by the edit handler.
                    cmb_store_id.DataSource = _LocalhostBranchs;
                    cmb_store_id.DisplayMember = "key";
                    // With DropDownList style set by the designer, the user can only choose one of
                    // these bound entries.
                    cmb_store_id.ValueMember = "value";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }

            // The shop query runs on a separate thread so the control can finish loading without
            // waiting for the platform call.
            Thread thread = new Thread(new ThreadStart(this.OnLoadData));
            // The thread is created with default settings, which makes it a foreground thread.
            // Load returns at once while the request continues in the background.
            thread.Start();





        }
        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Save_Click(object sender, EventArgs e)
        {



            // Both the shop alias and the external number must be present before binding. Both
            // fields are read-only, so they are filled by code rather than typed.
            if (string.IsNullOrEmpty(tb_shopID.Text))
            {
                // Shown when the alias box is empty; nothing is sent.
                MessageBox.Show("外部编号");
                return;
            }

            // Checked only after the alias check passes, so the user sees at most one warning per
            // click.
            if (string.IsNullOrEmpty(tb_store_id.Text))
            {
                MessageBox.Show("外部编号");
                return;
            }

            // Binding only happens after the user confirms a dialog that shows the alias and
            // external number together.
            if (MessageBox.Show("支付宝别名:" + tb_shopID.Text + System.Environment.NewLine + "外部编号:" + tb_store_id.Text + System.Environment.NewLine + "确认绑定？", "提示", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
            {
                // The alias and the external number are sent exactly as they appear in the two
                // read-only boxes; nothing is trimmed or checked here.
                if (AlipayHelper._AlipayHelper.InsertShopID(this.tb_shopID.Text, this.tb_store_id.Text, ref message))
                {
                    MessageBox.Show("绑定成功");
                    return;
                }
                // The helper returned false, so message holds its reason. A successful bind
                // returns before this line is reached.
                MessageBox.Show(message);
            }
        }

        /// <summary>
        /// Wraps the data helper call so that any exception becomes a false return, with the
        /// exception text in message.
        /// </summary>
        private bool AddAlipayOtherISVShopPayAuth(string shopID,out string message)
        {

            // Any exception thrown by the call, including one from reading aa when it is null, is
            // caught below and turned into a false result.
            try
            {
                // The TLS setting is read from the global middleware arguments on every call, so a
                // change there affects the next call.
                Ixdenex.MiddleWare.Models.W82NewRetMsg aa = GlobalHelper._Global.RalriTixHelper.AddAlipayOtherISVShopPayAuth(shopID, GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                

                message = aa.Message;

                // The result is the helper's State flag as returned; Message is passed on
                // unchanged, whatever State is.
                return aa.State;


            }
            catch (Exception ex)
            {
                // The full exception text, with its stack trace, is returned as the message.
                message = ex.ToString();
                return false;
            }

        }

        

        /// <summary>
        /// 编辑按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>


        private void btn_edit_Click(object sender, EventArgs e)
        {
            // The edit needs an alias, but tb_store_id may be empty here. An empty current number
            // simply differs from any selected value.
            if (string.IsNullOrEmpty(tb_shopID.Text))
            {
                MessageBox.Show("外部编号");
                return;
            }

            // The external number in tb_store_id is compared with the combo's selected value. An
            // equal value means there is nothing to update, so no request is sent.
            if (tb_store_id.Text == cmb_store_id.SelectedValue.ToString())
            {
                // Shown when the selected combo value already equals the current number.
                MessageBox.Show("当前绑定网点外部编号无变更");
                return;
            }

            // The dialog shows the current number and the new one side by side. The update sends
            // only the combo's selected value.
            if (MessageBox.Show("支付宝别名:" + tb_shopID.Text + System.Environment.NewLine + "外部编号:" + tb_store_id.Text + System.Environment.NewLine + "确认要" + "更新为:" + cmb_store_id.SelectedValue.ToString() + "?", "提示", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
            {
                // The alias identifies the shop and the combo value becomes its new external
                // number. tb_store_id is not updated here, even after success.
                if (AlipayHelper._AlipayHelper.EditAlipayShopStoreID(this.tb_shopID.Text, cmb_store_id.SelectedValue.ToString(), ref message))
                {
                    MessageBox.Show("更新外部编号成功");
                    return;
                }
                MessageBox.Show(message);
                return;
            }
        }


        /// <summary>
        /// Reuses OnLoadData unchanged, so a refresh resets the list to page 1 but does not reset
        /// the number in tb_page.
        /// </summary>
        private void btn_refresh_Click(object sender, EventArgs e)
        {
            //获取当前商户的信息
            Thread thread = new Thread(new ThreadStart(this.OnLoadData));
            // Reloads from page 1 on a worker thread, the same way as on load.
            thread.Start();


        }



        #region winfrom自动生成未修改过的代码
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null unless the designer adds non-visual components. Child controls
            // are released by the base Dispose call below.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.btn_refresh = new System.Windows.Forms.Button();
            this.tb_page = new System.Windows.Forms.MaskedTextBox();
            this.lb_pageinfo = new System.Windows.Forms.Label();
            this.btn_jumpPage = new System.Windows.Forms.Button();
            this.btn_nextPage = new System.Windows.Forms.Button();
            this.btn_onPage = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tb_store_id = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.tb_shopID = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tb_licence_code = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.tb_licence_name = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.tb_business_certificate_expires = new System.Windows.Forms.MaskedTextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.tb_licence = new System.Windows.Forms.TextBox();
            this.tb_business_certificate = new System.Windows.Forms.TextBox();
            this.tb_logo_image = new System.Windows.Forms.TextBox();
            this.tb_auth_letter = new System.Windows.Forms.TextBox();
            this.cb_box = new System.Windows.Forms.CheckBox();
            this.cb_no_smoking = new System.Windows.Forms.CheckBox();
            this.label23 = new System.Windows.Forms.Label();
            this.cb_is_operating_online = new System.Windows.Forms.CheckBox();
            this.cb_parking = new System.Windows.Forms.CheckBox();
            this.cb_wifi = new System.Windows.Forms.CheckBox();
            this.tb_notify_mobile = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tb_brandName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tb_main_image = new System.Windows.Forms.TextBox();
            this.tb_longitudeAndlatitude = new System.Windows.Forms.MaskedTextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.tb_contact_number = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.rtb_address = new System.Windows.Forms.RichTextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tb_mainBranchName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btn_edit = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.btn_Save = new System.Windows.Forms.Button();
            this.cmb_store_id = new System.Windows.Forms.ComboBox();
            this.tb_business_time = new System.Windows.Forms.MaskedTextBox();
            this.tb_avg_price = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.tb_value_added = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rtb_audit_images = new System.Windows.Forms.RichTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tb_store_id);
            this.groupBox1.Controls.Add(this.label26);
            this.groupBox1.Controls.Add(this.tb_shopID);
            this.groupBox1.Controls.Add(this.label25);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.tb_logo_image);
            this.groupBox1.Controls.Add(this.tb_auth_letter);
            this.groupBox1.Controls.Add(this.cb_box);
            this.groupBox1.Controls.Add(this.cb_no_smoking);
            this.groupBox1.Controls.Add(this.label23);
            this.groupBox1.Controls.Add(this.cb_is_operating_online);
            this.groupBox1.Controls.Add(this.cb_parking);
            this.groupBox1.Controls.Add(this.cb_wifi);
            this.groupBox1.Controls.Add(this.tb_notify_mobile);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.tb_brandName);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tb_main_image);
            this.groupBox1.Controls.Add(this.tb_longitudeAndlatitude);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.tb_contact_number);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.rtb_address);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.tb_mainBranchName);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.btn_edit);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.btn_Save);
            this.groupBox1.Controls.Add(this.cmb_store_id);
            this.groupBox1.Controls.Add(this.tb_business_time);
            this.groupBox1.Controls.Add(this.tb_avg_price);
            this.groupBox1.Controls.Add(this.label18);
            this.groupBox1.Controls.Add(this.tb_value_added);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(234, 16);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(699, 529);
            this.groupBox1.TabIndex = 204;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "操作";
            // 
            // cmb_store_id
            // 
            this.cmb_store_id.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_store_id.ForeColor = System.Drawing.Color.Black;
            this.cmb_store_id.FormattingEnabled = true;
            this.cmb_store_id.Location = new System.Drawing.Point(95, 443);
            this.cmb_store_id.Name = "cmb_store_id";
            this.cmb_store_id.Size = new System.Drawing.Size(241, 20);
            this.cmb_store_id.TabIndex = 167;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.ForeColor = System.Drawing.Color.Black;
            this.label26.Location = new System.Drawing.Point(6, 52);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(83, 12);
            this.label26.TabIndex = 208;
            this.label26.Text = "商户别名(*):";
            // 
            // rtb_address
            // 
            this.rtb_address.Enabled = false;
            this.rtb_address.ForeColor = System.Drawing.Color.Black;
            this.rtb_address.Location = new System.Drawing.Point(95, 256);
            this.rtb_address.MaxLength = 50;
            this.rtb_address.Name = "rtb_address";
            this.rtb_address.Size = new System.Drawing.Size(241, 21);
            this.rtb_address.TabIndex = 178;
            this.rtb_address.Text = "";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.ForeColor = System.Drawing.Color.Black;
            this.label18.Location = new System.Drawing.Point(380, 339);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(59, 12);
            this.label18.TabIndex = 119;
            this.label18.Text = "人均价格:";
            // 
            // tb_avg_price
            // 
            this.tb_avg_price.Enabled = false;
            this.tb_avg_price.ForeColor = System.Drawing.Color.Black;
            this.tb_avg_price.Location = new System.Drawing.Point(445, 334);
            this.tb_avg_price.Name = "tb_avg_price";
            this.tb_avg_price.Size = new System.Drawing.Size(241, 21);
            this.tb_avg_price.TabIndex = 120;
            this.tb_avg_price.Text = "1";
            // 
            // tb_value_added
            // 
            this.tb_value_added.Enabled = false;
            this.tb_value_added.ForeColor = System.Drawing.Color.Black;
            this.tb_value_added.Location = new System.Drawing.Point(445, 307);
            this.tb_value_added.Name = "tb_value_added";
            this.tb_value_added.Size = new System.Drawing.Size(241, 21);
            this.tb_value_added.TabIndex = 118;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.ForeColor = System.Drawing.Color.Black;
            this.label17.Location = new System.Drawing.Point(380, 316);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(59, 12);
            this.label17.TabIndex = 117;
            this.label17.Text = "特殊场景:";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.ForeColor = System.Drawing.Color.Black;
            this.label16.Location = new System.Drawing.Point(380, 284);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(59, 12);
            this.label16.TabIndex = 113;
            this.label16.Text = "资质排除:";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tb_licence_code);
            this.groupBox3.Controls.Add(this.label19);
            this.groupBox3.Controls.Add(this.label20);
            this.groupBox3.Controls.Add(this.label21);
            this.groupBox3.Controls.Add(this.tb_licence_name);
            this.groupBox3.Controls.Add(this.label22);
            this.groupBox3.Controls.Add(this.tb_business_certificate_expires);
            this.groupBox3.Controls.Add(this.label24);
            this.groupBox3.Controls.Add(this.tb_licence);
            this.groupBox3.Controls.Add(this.tb_business_certificate);
            this.groupBox3.ForeColor = System.Drawing.Color.Black;
            this.groupBox3.Location = new System.Drawing.Point(354, 130);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(345, 145);
            this.groupBox3.TabIndex = 202;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "营业执照";
            // 
            // tb_licence_code
            // 
            this.tb_licence_code.Enabled = false;
            this.tb_licence_code.ForeColor = System.Drawing.Color.Black;
            this.tb_licence_code.Location = new System.Drawing.Point(91, 39);
            this.tb_licence_code.Name = "tb_licence_code";
            this.tb_licence_code.Size = new System.Drawing.Size(241, 21);
            this.tb_licence_code.TabIndex = 42;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.ForeColor = System.Drawing.Color.Black;
            this.label19.Location = new System.Drawing.Point(26, 14);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(59, 12);
            this.label19.TabIndex = 39;
            this.label19.Text = "营业执照:";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.ForeColor = System.Drawing.Color.Black;
            this.label20.Location = new System.Drawing.Point(6, 42);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(83, 12);
            this.label20.TabIndex = 41;
            this.label20.Text = "统一社会代码:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.ForeColor = System.Drawing.Color.Black;
            this.label21.Location = new System.Drawing.Point(6, 71);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(83, 12);
            this.label21.TabIndex = 43;
            this.label21.Text = "营业执照名称:";
            // 
            // tb_licence_name
            // 
            this.tb_licence_name.Enabled = false;
            this.tb_licence_name.ForeColor = System.Drawing.Color.Black;
            this.tb_licence_name.Location = new System.Drawing.Point(91, 68);
            this.tb_licence_name.Name = "tb_licence_name";
            this.tb_licence_name.Size = new System.Drawing.Size(241, 21);
            this.tb_licence_name.TabIndex = 44;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.ForeColor = System.Drawing.Color.Black;
            this.label22.Location = new System.Drawing.Point(14, 98);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(71, 12);
            this.label22.TabIndex = 45;
            this.label22.Text = "有效期限(*):";
            // 
            // tb_business_certificate_expires
            // 
            this.tb_business_certificate_expires.Enabled = false;
            this.tb_business_certificate_expires.ForeColor = System.Drawing.Color.Black;
            this.tb_business_certificate_expires.Location = new System.Drawing.Point(91, 124);
            this.tb_business_certificate_expires.Mask = "9999\\-00\\-00";
            this.tb_business_certificate_expires.Name = "tb_business_certificate_expires";
            this.tb_business_certificate_expires.Size = new System.Drawing.Size(241, 21);
            this.tb_business_certificate_expires.TabIndex = 69;
            this.tb_business_certificate_expires.ValidatingType = typeof(System.DateTime);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.ForeColor = System.Drawing.Color.Black;
            this.label24.Location = new System.Drawing.Point(2, 127);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(83, 12);
            this.label24.TabIndex = 49;
            this.label24.Text = "营业期限(*):";
            // 
            // tb_licence
            // 
            this.tb_licence.Enabled = false;
            this.tb_licence.ForeColor = System.Drawing.Color.Black;
            this.tb_licence.Location = new System.Drawing.Point(91, 10);
            this.tb_licence.Name = "tb_licence";
            this.tb_licence.ReadOnly = true;
            this.tb_licence.Size = new System.Drawing.Size(241, 21);
            this.tb_licence.TabIndex = 70;
            this.tb_licence.Tag = "";
            // 
            // tb_business_certificate
            // 
            this.tb_business_certificate.Enabled = false;
            this.tb_business_certificate.ForeColor = System.Drawing.Color.Black;
            this.tb_business_certificate.Location = new System.Drawing.Point(91, 94);
            this.tb_business_certificate.Name = "tb_business_certificate";
            this.tb_business_certificate.ReadOnly = true;
            this.tb_business_certificate.Size = new System.Drawing.Size(241, 21);
            this.tb_business_certificate.TabIndex = 70;
            this.tb_business_certificate.Tag = "";
            // 
            // tb_logo_image
            // 
            this.tb_logo_image.ForeColor = System.Drawing.Color.Black;
            this.tb_logo_image.Location = new System.Drawing.Point(95, 343);
            this.tb_logo_image.Name = "tb_logo_image";
            this.tb_logo_image.ReadOnly = true;
            this.tb_logo_image.Size = new System.Drawing.Size(241, 21);
            this.tb_logo_image.TabIndex = 198;
            this.tb_logo_image.Tag = "";
            // 
            // tb_auth_letter
            // 
            this.tb_auth_letter.ForeColor = System.Drawing.Color.Black;
            this.tb_auth_letter.Location = new System.Drawing.Point(95, 370);
            this.tb_auth_letter.Name = "tb_auth_letter";
            this.tb_auth_letter.ReadOnly = true;
            this.tb_auth_letter.Size = new System.Drawing.Size(241, 21);
            this.tb_auth_letter.TabIndex = 199;
            this.tb_auth_letter.Tag = "";
            // 
            // cb_box
            // 
            this.cb_box.AutoSize = true;
            this.cb_box.Enabled = false;
            this.cb_box.ForeColor = System.Drawing.Color.Black;
            this.cb_box.Location = new System.Drawing.Point(261, 400);
            this.cb_box.Name = "cb_box";
            this.cb_box.Size = new System.Drawing.Size(72, 16);
            this.cb_box.TabIndex = 197;
            this.cb_box.Text = "包间条件";
            this.cb_box.UseVisualStyleBackColor = true;
            // 
            // cb_no_smoking
            // 
            this.cb_no_smoking.AutoSize = true;
            this.cb_no_smoking.Enabled = false;
            this.cb_no_smoking.ForeColor = System.Drawing.Color.Black;
            this.cb_no_smoking.Location = new System.Drawing.Point(95, 425);
            this.cb_no_smoking.Name = "cb_no_smoking";
            this.cb_no_smoking.Size = new System.Drawing.Size(84, 16);
            this.cb_no_smoking.TabIndex = 196;
            this.cb_no_smoking.Text = "无烟房";
            this.cb_no_smoking.UseVisualStyleBackColor = true;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.ForeColor = System.Drawing.Color.Black;
            this.label23.Location = new System.Drawing.Point(18, 373);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(71, 12);
            this.label23.TabIndex = 195;
            this.label23.Text = "授权函(*):";
            // 
            // cb_is_operating_online
            // 
            this.cb_is_operating_online.AutoSize = true;
            this.cb_is_operating_online.Enabled = false;
            this.cb_is_operating_online.ForeColor = System.Drawing.Color.Black;
            this.cb_is_operating_online.Location = new System.Drawing.Point(185, 425);
            this.cb_is_operating_online.Name = "cb_is_operating_online";
            this.cb_is_operating_online.Size = new System.Drawing.Size(120, 16);
            this.cb_is_operating_online.TabIndex = 194;
            this.cb_is_operating_online.Text = "是否已开业(*)";
            this.cb_is_operating_online.UseVisualStyleBackColor = true;
            // 
            // cb_parking
            // 
            this.cb_parking.AutoSize = true;
            this.cb_parking.Enabled = false;
            this.cb_parking.ForeColor = System.Drawing.Color.Black;
            this.cb_parking.Location = new System.Drawing.Point(95, 401);
            this.cb_parking.Name = "cb_parking";
            this.cb_parking.Size = new System.Drawing.Size(72, 16);
            this.cb_parking.TabIndex = 193;
            this.cb_parking.Text = "停车场";
            this.cb_parking.UseVisualStyleBackColor = true;
            // 
            // cb_wifi
            // 
            this.cb_wifi.AutoSize = true;
            this.cb_wifi.Enabled = false;
            this.cb_wifi.ForeColor = System.Drawing.Color.Black;
            this.cb_wifi.Location = new System.Drawing.Point(185, 400);
            this.cb_wifi.Name = "cb_wifi";
            this.cb_wifi.Size = new System.Drawing.Size(60, 16);
            this.cb_wifi.TabIndex = 192;
            this.cb_wifi.Text = "WiFi(*)";
            this.cb_wifi.UseVisualStyleBackColor = true;
            // 
            // tb_notify_mobile
            // 
            this.tb_notify_mobile.Enabled = false;
            this.tb_notify_mobile.ForeColor = System.Drawing.Color.Black;
            this.tb_notify_mobile.Location = new System.Drawing.Point(95, 283);
            this.tb_notify_mobile.Name = "tb_notify_mobile";
            this.tb_notify_mobile.Size = new System.Drawing.Size(241, 21);
            this.tb_notify_mobile.TabIndex = 191;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(32, 346);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 12);
            this.label4.TabIndex = 189;
            this.label4.Text = "Logo图:";
            // 
            // tb_brandName
            // 
            this.tb_brandName.Enabled = false;
            this.tb_brandName.ForeColor = System.Drawing.Color.Black;
            this.tb_brandName.Location = new System.Drawing.Point(95, 316);
            this.tb_brandName.Name = "tb_brandName";
            this.tb_brandName.Size = new System.Drawing.Size(241, 21);
            this.tb_brandName.TabIndex = 188;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(32, 319);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 12);
            this.label3.TabIndex = 187;
            this.label3.Text = "商户名称:";
            // 
            // tb_main_image
            // 
            this.tb_main_image.ForeColor = System.Drawing.Color.Black;
            this.tb_main_image.Location = new System.Drawing.Point(95, 104);
            this.tb_main_image.Name = "tb_main_image";
            this.tb_main_image.ReadOnly = true;
            this.tb_main_image.Size = new System.Drawing.Size(241, 21);
            this.tb_main_image.TabIndex = 184;
            this.tb_main_image.Tag = "";
            // 
            // tb_longitudeAndlatitude
            // 
            this.tb_longitudeAndlatitude.ForeColor = System.Drawing.Color.Black;
            this.tb_longitudeAndlatitude.Location = new System.Drawing.Point(95, 197);
            this.tb_longitudeAndlatitude.Name = "tb_longitudeAndlatitude";
            this.tb_longitudeAndlatitude.ReadOnly = true;
            this.tb_longitudeAndlatitude.Size = new System.Drawing.Size(158, 21);
            this.tb_longitudeAndlatitude.TabIndex = 183;
            this.tb_longitudeAndlatitude.Tag = "";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.ForeColor = System.Drawing.Color.Black;
            this.label14.Location = new System.Drawing.Point(32, 107);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(59, 12);
            this.label14.TabIndex = 182;
            this.label14.Text = "门头照(*):";
            // 
            // tb_contact_number
            // 
            this.tb_contact_number.Enabled = false;
            this.tb_contact_number.ForeColor = System.Drawing.Color.Black;
            this.tb_contact_number.Location = new System.Drawing.Point(95, 169);
            this.tb_contact_number.Name = "tb_contact_number";
            this.tb_contact_number.Size = new System.Drawing.Size(241, 21);
            this.tb_contact_number.TabIndex = 181;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Location = new System.Drawing.Point(32, 172);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(59, 12);
            this.label12.TabIndex = 180;
            this.label12.Text = "客服电话:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.ForeColor = System.Drawing.Color.Black;
            this.label11.Location = new System.Drawing.Point(32, 200);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(59, 12);
            this.label11.TabIndex = 179;
            this.label11.Text = "地理位置:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Location = new System.Drawing.Point(32, 259);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(59, 12);
            this.label10.TabIndex = 177;
            this.label10.Text = "经营地址:";
            // 
            // tb_mainBranchName
            // 
            this.tb_mainBranchName.Enabled = false;
            this.tb_mainBranchName.ForeColor = System.Drawing.Color.Black;
            this.tb_mainBranchName.Location = new System.Drawing.Point(95, 140);
            this.tb_mainBranchName.Name = "tb_mainBranchName";
            this.tb_mainBranchName.Size = new System.Drawing.Size(241, 21);
            this.tb_mainBranchName.TabIndex = 172;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(32, 143);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(59, 12);
            this.label5.TabIndex = 171;
            this.label5.Text = "主营分类:";
            // 
            // btn_edit
            // 
            this.btn_edit.ForeColor = System.Drawing.Color.Black;
            this.btn_edit.Location = new System.Drawing.Point(95, 469);
            this.btn_edit.Name = "btn_edit";
            this.btn_edit.Size = new System.Drawing.Size(241, 23);
            this.btn_edit.TabIndex = 170;
            this.btn_edit.Text = "编辑商户";
            this.btn_edit.UseVisualStyleBackColor = true;
            this.btn_edit.Click += new System.EventHandler(this.btn_edit_Click);
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("宋体", 10F);
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.Location = new System.Drawing.Point(379, 400);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(314, 38);
            this.label9.TabIndex = 169;
            this.label9.Text = "门店资质:";
            // 
            // btn_Save
            // 
            this.btn_Save.ForeColor = System.Drawing.Color.Black;
            this.btn_Save.Location = new System.Drawing.Point(382, 361);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(304, 37);
            this.btn_Save.TabIndex = 168;
            this.btn_Save.Tag = "绑定";
            this.btn_Save.Text = "增加商户";
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("宋体", 9F);
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Location = new System.Drawing.Point(93, 495);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(249, 37);
            this.label6.TabIndex = 203;
            this.label6.Text = "以客流推荐时间不得改动，\r\n此为支付宝反馈；门店资质为必要条件";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.ForeColor = System.Drawing.Color.Black;
            this.label25.Location = new System.Drawing.Point(32, 25);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(59, 12);
            this.label25.TabIndex = 206;
            this.label25.Text = "支付宝号:";
            // 
            // tb_store_id
            // 
            this.tb_store_id.ForeColor = System.Drawing.Color.Black;
            this.tb_store_id.Location = new System.Drawing.Point(95, 49);
            this.tb_store_id.Name = "tb_store_id";
            this.tb_store_id.ReadOnly = true;
            this.tb_store_id.Size = new System.Drawing.Size(241, 21);
            this.tb_store_id.TabIndex = 209;
            this.tb_store_id.Tag = "";
            // 
            // tb_shopID
            // 
            this.tb_shopID.ForeColor = System.Drawing.Color.Black;
            this.tb_shopID.Location = new System.Drawing.Point(95, 22);
            this.tb_shopID.Name = "tb_shopID";
            this.tb_shopID.ReadOnly = true;
            this.tb_shopID.Size = new System.Drawing.Size(241, 21);
            this.tb_shopID.TabIndex = 207;
            this.tb_shopID.Tag = "";
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("宋体", 9F);
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Location = new System.Drawing.Point(380, 481);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(306, 46);
            this.label8.TabIndex = 204;
            this.label8.Text = "审核资质:";
            // 
            // rtb_audit_images
            // 
            this.rtb_audit_images.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtb_audit_images.Enabled = false;
            this.rtb_audit_images.ForeColor = System.Drawing.Color.Black;
            this.rtb_audit_images.Location = new System.Drawing.Point(3, 17);
            this.rtb_audit_images.Name = "rtb_audit_images";
            this.rtb_audit_images.ReadOnly = true;
            this.rtb_audit_images.Size = new System.Drawing.Size(323, 86);
            this.rtb_audit_images.TabIndex = 0;
            this.rtb_audit_images.Tag = "";
            this.rtb_audit_images.Text = "";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(34, 446);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 89;
            this.label1.Text = "外部编号:";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.listView1);
            this.groupBox4.ForeColor = System.Drawing.Color.Black;
            this.groupBox4.Location = new System.Drawing.Point(2, 16);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(226, 415);
            this.groupBox4.TabIndex = 211;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "已绑定网点";
            // 
            // listView1
            // 
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.ForeColor = System.Drawing.Color.Black;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(3, 17);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(220, 395);
            this.listView1.TabIndex = 1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.List;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // btn_refresh
            // 
            this.btn_refresh.ForeColor = System.Drawing.Color.Black;
            this.btn_refresh.Location = new System.Drawing.Point(187, 437);
            this.btn_refresh.Name = "btn_refresh";
            this.btn_refresh.Size = new System.Drawing.Size(42, 23);
            this.btn_refresh.TabIndex = 210;
            this.btn_refresh.Text = "刷新";
            this.btn_refresh.UseVisualStyleBackColor = true;
            this.btn_refresh.Click += new System.EventHandler(this.btn_refresh_Click);
            // 
            // tb_page
            // 
            this.tb_page.ForeColor = System.Drawing.Color.Black;
            this.tb_page.Location = new System.Drawing.Point(102, 437);
            this.tb_page.Mask = "009999";
            this.tb_page.Name = "tb_page";
            this.tb_page.PromptChar = ' ';
            this.tb_page.Size = new System.Drawing.Size(29, 21);
            this.tb_page.TabIndex = 209;
            this.tb_page.Text = "1";
            this.tb_page.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tb_page.ValidatingType = typeof(int);
            // 
            // lb_pageinfo
            // 
            this.lb_pageinfo.ForeColor = System.Drawing.Color.Black;
            this.lb_pageinfo.Location = new System.Drawing.Point(13, 469);
            this.lb_pageinfo.Name = "lb_pageinfo";
            this.lb_pageinfo.Size = new System.Drawing.Size(182, 12);
            this.lb_pageinfo.TabIndex = 208;
            this.lb_pageinfo.Tag = "当前第{0}页/共{1}页";
            this.lb_pageinfo.Text = "当前第{0}页/共{1}页";
            // 
            // btn_jumpPage
            // 
            this.btn_jumpPage.ForeColor = System.Drawing.Color.Black;
            this.btn_jumpPage.Location = new System.Drawing.Point(139, 437);
            this.btn_jumpPage.Name = "btn_jumpPage";
            this.btn_jumpPage.Size = new System.Drawing.Size(42, 23);
            this.btn_jumpPage.TabIndex = 207;
            this.btn_jumpPage.Text = "跳转";
            this.btn_jumpPage.UseVisualStyleBackColor = true;
            this.btn_jumpPage.Click += new System.EventHandler(this.btn_jumpPage_Click);
            // 
            // btn_nextPage
            // 
            this.btn_nextPage.ForeColor = System.Drawing.Color.Black;
            this.btn_nextPage.Location = new System.Drawing.Point(50, 437);
            this.btn_nextPage.Name = "btn_nextPage";
            this.btn_nextPage.Size = new System.Drawing.Size(42, 23);
            this.btn_nextPage.TabIndex = 206;
            this.btn_nextPage.Text = "下页";
            this.btn_nextPage.UseVisualStyleBackColor = true;
            this.btn_nextPage.Click += new System.EventHandler(this.btn_nextPage_Click);
            // 
            // btn_onPage
            // 
            this.btn_onPage.ForeColor = System.Drawing.Color.Black;
            this.btn_onPage.Location = new System.Drawing.Point(2, 437);
            this.btn_onPage.Name = "btn_onPage";
            this.btn_onPage.Size = new System.Drawing.Size(42, 23);
            this.btn_onPage.TabIndex = 205;
            this.btn_onPage.Text = "上页";
            this.btn_onPage.UseVisualStyleBackColor = true;
            this.btn_onPage.Click += new System.EventHandler(this.btn_onPage_Click);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.ForeColor = System.Drawing.Color.Black;
            this.label13.Location = new System.Drawing.Point(34, 286);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(59, 12);
            this.label13.TabIndex = 190;
            this.label13.Text = "通知手机:";
            // 
            // tb_business_time
            // 
            this.tb_business_time.Enabled = false;
            this.tb_business_time.ForeColor = System.Drawing.Color.Black;
            this.tb_business_time.Location = new System.Drawing.Point(445, 281);
            this.tb_business_time.Name = "tb_business_time";
            this.tb_business_time.Size = new System.Drawing.Size(241, 21);
            this.tb_business_time.TabIndex = 142;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rtb_audit_images);
            this.groupBox2.ForeColor = System.Drawing.Color.Black;
            this.groupBox2.Location = new System.Drawing.Point(370, 22);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(329, 106);
            this.groupBox2.TabIndex = 112;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "审核资质";
            // 
            // label15
            // 
            this.label15.Font = new System.Drawing.Font("宋体", 9F);
            this.label15.ForeColor = System.Drawing.Color.Black;
            this.label15.Location = new System.Drawing.Point(382, 434);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(314, 46);
            this.label15.TabIndex = 169;
            this.label15.Text = "以客流推荐时间不得呃抵押物分沙发，\r\n此为支付宝反馈；门店资质为必要条件\r\n";
            // 
            // UQueryShop
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.btn_refresh);
            this.Controls.Add(this.tb_page);
            this.Controls.Add(this.lb_pageinfo);
            this.Controls.Add(this.btn_jumpPage);
            this.Controls.Add(this.btn_nextPage);
            this.Controls.Add(this.btn_onPage);
            this.Controls.Add(this.groupBox1);
            this.Name = "UQueryShop";
            this.Size = new System.Drawing.Size(934, 561);
            this.Load += new System.EventHandler(this.FrmQueryAlipayShop_Load);
            this.groupBox4.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

       

        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.Button btn_refresh;
        /// <summary>
        /// Holds the page number the paging handlers parse. The previous and next handlers rewrite
        /// it only after a successful fetch.
        /// </summary>
        private System.Windows.Forms.MaskedTextBox tb_page;
        /// <summary>
        /// The designer sets Text to the raw template, so the placeholders are shown literally
        /// until the first BindData.
        /// </summary>
        private System.Windows.Forms.Label lb_pageinfo;
        private System.Windows.Forms.Button btn_jumpPage;
        private System.Windows.Forms.Button btn_nextPage;
        private System.Windows.Forms.Button btn_onPage;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Read-only. Save requires it to be non-empty, and edit compares it with the combo's
        /// selected value.
        /// </summary>
        private System.Windows.Forms.TextBox tb_store_id;
        private System.Windows.Forms.Label label26;
        /// <summary>
        /// Read-only. Both Save and edit refuse to proceed while it is empty.
        /// </summary>
        private System.Windows.Forms.TextBox tb_shopID;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox tb_licence_code;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox tb_licence_name;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.MaskedTextBox tb_business_certificate_expires;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox tb_licence;
        private System.Windows.Forms.TextBox tb_business_certificate;
        private System.Windows.Forms.TextBox tb_logo_image;
        private System.Windows.Forms.TextBox tb_auth_letter;
        private System.Windows.Forms.CheckBox cb_box;
        private System.Windows.Forms.CheckBox cb_no_smoking;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.CheckBox cb_is_operating_online;
        private System.Windows.Forms.CheckBox cb_parking;
        private System.Windows.Forms.CheckBox cb_wifi;
        private System.Windows.Forms.TextBox tb_notify_mobile;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tb_brandName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tb_main_image;
        private System.Windows.Forms.MaskedTextBox tb_longitudeAndlatitude;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox tb_contact_number;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.RichTextBox rtb_address;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox tb_mainBranchName;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btn_edit;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btn_Save;
        /// <summary>
        /// Bound in Load to the branch list; its SelectedValue is the new external number sent by
        /// the edit handler.
        /// </summary>
        private System.Windows.Forms.ComboBox cmb_store_id;
        private System.Windows.Forms.MaskedTextBox tb_business_time;
        private System.Windows.Forms.TextBox tb_avg_price;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox tb_value_added;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// Both read-only and disabled in the designer, so its text changes only through code.
        /// </summary>
        private System.Windows.Forms.RichTextBox rtb_audit_images;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label15;
    }
}
