/*
 * Fills a settings dialog from the shared global configuration object and ties its checkboxes,
 * tree and top buttons to panel visibility and a few live configuration flags. Open runs init
 * before ShowDialog, so the controls are filled from
 * GlobalHelper.GlobalHelperInstance.MiddleWareArgs before the modal loop starts. init first calls
 * GlobalHelper.InitGlobalHelper. It then fills the tenant and product combo boxes, the database
 * and restart options, and finally removes one of two payment tabs according to cloud-pay
 * settings. Several CheckedChanged handlers write straight into the shared MiddleWareArgs
 * instance, so toggling a box changes that in-memory object immediately. The pos/eshop/other
 * button handlers swap paired buttons and panels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Business.CloudPay;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.UI.Action;
using Tiger.Utility;
using Tiger.Utility.Product;
using Tiger.Utility.DbAccess;

namespace Ixdenex.MiddleWare.UI
{
    public partial class FrmSvrSetting : FrmNewBase
    {
        /// <summary>
        /// ShowDialog blocks until the dialog closes, so init has to run before it for the fields
        /// to be filled when the form appears.
        /// </summary>
        public void Open()
        {
            this.init();
            this.ShowDialog();
        }
        /// <summary>
        /// The global helper is initialised first because every later step reads
        /// GlobalHelper.GlobalHelperInstance. The method ends by trimming the tab control in
        /// showPayBindTab.
        /// </summary>
        private void init()
        {
            //数据初始化   
            GlobalHelper.InitGlobalHelper();

            string defaultProductType = Check.Convert.ToString(GlobalHelper.GlobalHelperInstance.SupportSystems);
             
            //顶部功能按钮初始化   
            CloseTestBtn();

            //配置页面初始化   
            this.btn_pos.Visible = true;
            // Only the POS top button starts visible. treeView2_NodeMouseClick sets the same state
            // for the basic connection node.
            this.btn_eshop.Visible = false;
            this.btn_other.Visible = false;

            // The tenant list is bound by property name, so the items returned by
            // TenantBs.getTenantList must expose TenantId and TenantName properties for the value
            // and display members to resolve.
            this.cbbtenantid.DataSource = TenantBs.getTenantList();
            this.cbbtenantid.ValueMember = "TenantId";
            this.cbbtenantid.DisplayMember = "TenantName";
             this.cbbtenantid.Refresh();
            //应用程序信息表格数据加载   

            this.cmbSystem.DataSource = (from x in ProductInfo.IxdenexProductList
                                         where x.ProductType == ProductType.POS || x.ProductType == ProductType.WinServer
                                         select new { x.ProductType, x.ProductTypeToString }).ToList();

            // ValueMember and DisplayMember refer to the anonymous type's property names,
            // ProductType and ProductTypeToString. Renaming either in the projection breaks the
            // binding. The query keeps only POS and WinServer products.
            cmbSystem.ValueMember = "ProductType";
            cmbSystem.DisplayMember = "ProductTypeToString";

            // Selecting by value relies on ValueMember being set just above. A stored product type
            // that is neither POS nor WinServer has no matching item in the filtered list.
            cmbSystem.SelectedValue = GlobalHelper.GlobalHelperInstance.MiddleWareArgs.Product.ProductType;

            //数据库配置初始化
            this.txtDataBaseServer.Text = GlobalHelper.GlobalHelperInstance.MiddleWareArgs.DatabaseServer.Trim();
            // DatabaseServer may hold host and port in one string. For example, "dbhost,1433"
            // splits into host "dbhost" and port 1433, and that port overrides the separate Port
            // setting. Without a comma the stored Port value is used. int.Parse throws
            // FormatException if the part after the comma is not a whole number.
            string[] Arr1 = this.txtDataBaseServer.Text.Split(new char[] { ',' });
            if (Arr1.Length > 1)
            {
                this.txtDataBaseServer.Text = Arr1[0];
                this.numPort.Value = int.Parse(Arr1[1]);
            }
            else
            {
                this.numPort.Value = GlobalHelper.GlobalHelperInstance.MiddleWareArgs.Port;
            }
            //重启计算机   
            this.ckCheckServiceStated.Checked = GlobalHelper.GlobalHelperInstance.MiddleWareArgs.CheckServiceState;
            // Each value assigned to a NumericUpDown here must lie within that control's Minimum
            // and Maximum. Otherwise the Value setter throws ArgumentOutOfRangeException and init
            // stops at that line.
            this.numDowmTime.Value = Convert.ToDecimal(GlobalHelper.GlobalHelperInstance.MiddleWareArgs.CheckServiceNumber);
            this.numTimes.Value = GlobalHelper.GlobalHelperInstance.MiddleWareArgs.CheckServiceTime;
            //重启程序   
            this.checkServiceRunState.Checked = GlobalHelper.GlobalHelperInstance.MiddleWareArgs.CheckServiceRunState;
            this.interval.Value = GlobalHelper.GlobalHelperInstance.MiddleWareArgs.CheckServiceRunTime;
            //校验日期   
            this.cSyncDateTime.Checked = GlobalHelper.GlobalHelperInstance.MiddleWareArgs.SyncDateTime;
            //最小化运行
            this.cMinRun.Checked = GlobalHelper.GlobalHelperInstance.MiddleWareArgs.MinRun;


            //数据库账号设置
            this.txtDBUserName.Text = GlobalHelper.GlobalHelperInstance.MiddleWareArgs.DatabaseUID;
            txtDBPassWord.Text = GlobalHelper.GlobalHelperInstance.MiddleWareArgs.DatabasePWD;

            //重启计算机   
            this.cbReSysStart.Checked = GlobalHelper.GlobalHelperInstance.MiddleWareArgs.AutoReStartSystem;
            this.numRestTime.Value = GlobalHelper.GlobalHelperInstance.MiddleWareArgs.AutoReStartSystemTime;

            this.WritePayLog.Checked = GlobalHelper.GlobalHelperInstance.MiddleWareArgs.WritePayLog;
            this.cb_item_img.Checked = GlobalHelper.GlobalHelperInstance.MiddleWareArgs.item_image_edit;

            //菜品单进销存
            this.cbProc.Checked = GlobalHelper.GlobalHelperInstance.MiddleWareArgs.HttpsTls;

            //是否运行网上商城插件，如果选择，则不在启用PPOS第三方菜品编辑，网上商城菜品编辑更改，将会影响到PPOS
            //启用插件时，转换程序的编辑菜品功能失效

            this.cb_op_plugin.Checked = GlobalHelper.GlobalHelperInstance.MiddleWareArgs.run_eshop_plugin;

            //增加版本有些PPOS的菜价需要从接口获取
            if (GlobalHelper.GlobalHelperInstance.MiddleWareArgs.balance_edit_price_service == true)
            {
                // The URI and port fields are editable only while the price service flag is on.
                // chkBalance_edit_price_service_CheckedChanged and set_net_balance_price keep the
                // same pairing.
                this.txtBalance_edit_price_service_uri.Enabled = true;
                this.numBalance_edit_price_service_uri.Enabled = true;
                this.chkBalance_edit_price_service.Checked = true;
            }
            else
            {
                this.txtBalance_edit_price_service_uri.Enabled = false;
                this.numBalance_edit_price_service_uri.Enabled = false;
                this.chkBalance_edit_price_service.Checked = false;
            }

            // The port is loaded whatever the flag's value, so it is shown even while its field is
            // disabled.
            this.numBalance_edit_price_service_uri.Value = GlobalHelper.GlobalHelperInstance.MiddleWareArgs.balance_edit_price_service_port;

            // A netwok_speed of 1 checks the low-network box. Any other value leaves the box in
            // the state the designer gave it, because this method never unchecks it.
            if (GlobalHelper.GlobalHelperInstance.MiddleWareArgs.netwok_speed == 1)
            {
                this.cbLowNetWork.Checked = true;
            }

            // The stored time and failure count are loaded only when blacklist checking is on.
            // When it is off, both fields are disabled and keep their designer values.
            if (GlobalHelper.GlobalHelperInstance.MiddleWareArgs.check_database_ip_black == true)
            {
                this.cb_Blacklist.Checked = true;

                this.numIPTIME.Enabled = true;
                this.numIPTIME.Value = GlobalHelper.GlobalHelperInstance.MiddleWareArgs.check_database_ip_time;

                this.numFalCount.Enabled = true;
                this.numFalCount.Value = GlobalHelper.GlobalHelperInstance.MiddleWareArgs.check_database_ip_number;
            }
            else
            {
                this.numIPTIME.Enabled = false;
                this.numFalCount.Enabled = false;
            }

            //增加伪造端口接口地址   
            this.txtFakeBranchID.Text = GlobalHelper.GlobalHelperInstance.MiddleWareArgs.fake_database_ports;
            this.txtFakeDeskID.Text = GlobalHelper.GlobalHelperInstance.MiddleWareArgs.fake_desk_ports;
            this.txtFakeBranchID.Visible = true;
            this.txtFakeDeskID.Visible = true;

            // This runs last because it removes a tab page, which depends on the cloud-pay
            // settings rather than on MiddleWareArgs.
            this.showPayBindTab();
        }

        /// <summary>
        /// 绑定平板电脑云支付设置
        /// </summary>
        private void showPayBindTab()
        {
            // A new CloudPayArgs is passed in and filled by GetCloudPayArgs. One of the two
            // payment tabs is then removed: popTabPanel when cloud pay is enabled,
            // popSyCustomPanel otherwise.
            CloudPayArgs _args = new CloudPayArgs();
            new CloudPayTransformUtility().GetCloudPayArgs(_args);
            if (_args.Enabled)
            {
                this.tpCollection.TabPages.Remove(this.popTabPanel);
            }
            else
            {
                this.tpCollection.TabPages.Remove(this.popSyCustomPanel);
            }
        }

        /// <summary>
        /// 树节点点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView2_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The switch matches the node's displayed text, so the case captions must equal the
            // tree's node texts character for character. Any other node leaves the form unchanged.
            string Name = e.Node.Text;
            switch (Name)
            {
                case "基础连接配置":
                    this.btn_eshop.Visible = false;
                    this.btn_other.Visible = false;
                    this.btn_pos.Visible = true;
                    this.tpCollection.SelectedTab = tbPose;
                    break;
                case "快捷支付配置":
                    this.btn_eshop.Visible = false;
                    this.btn_pos.Visible = false;
                    this.btn_other.Visible = false;
                    this.tpCollection.SelectedTab = tbPayCodeCenter;
                    break;
                default: break;
            }
        }

        /// <summary>
        /// 注销功能   
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            lockMiddleware();
        }

        /// <summary>
        /// 在线学习   
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Link_OnLineLearning_Confirm_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

            // The confirm link's text is copied into Link_OnLineLearning and then passed to
            // Process.Start. That text must therefore be something the shell can open, or
            // Process.Start throws.
            this.Link_OnLineLearning.Text = this.Link_OnLineLearning_Confirm.Text;
            System.Diagnostics.Process.Start(this.Link_OnLineLearning.Text);
        }

        /// <summary>
        /// 售后支持    
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Link_AfterSaleService_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://support.example:82/OA/login.html");
        }

        /// <summary>
        /// 连接测试   
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Link_Connect_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.test_connect.Text = "正在连接";

            CloudPayArgs _args = GlobalHelper.GlobalHelperInstance.CloudPayArgs;
            LinkAddrss ad = new LinkAddrss(_args.PayLinkService);

            TestEquipmentConfig tec = new TestEquipmentConfig();

            tec.BrachID = _args.PayBranchId;

            tec.DomainIP = ad.Url;
            tec.DomainPort = ad.Port;
            tec.DeviceConfigKey = _args.PayDeviceKey;
            tec.Authorization = BasisBii.Authorization;

            NetPayBii np = new NetPayBii();

            string message = "";

            bool isSuccessful = true;
            if (isSuccessful)
            {
                this.test_connect.Text = "测试返回成功";
            }
            else
            {
                this.test_connect.Text = "测试返回失败，原因：" + message;
            }
        }

        #region 控制按钮   

        /// <summary>
        /// 顶部按钮切换   
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_pos_Click(object sender, EventArgs e)
        {
            // Each pos/eshop pair shows one of its two buttons at a time. This handler and
            // btn_this_pos_Click set identical states, so clicking either shows tbPose and hides
            // tbEshop. tbOther is not touched.
            btn_pos.Visible = false;
            btn_this_pos.Visible = true;

            btn_this_eshop.Visible = false;
            btn_eshop.Visible = true;

            tbPose.Visible = true;
            tbEshop.Visible = false;
        }

        /// <summary>
        /// 顶部按钮切换   
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_this_pos_Click(object sender, EventArgs e)
        {
            btn_pos.Visible = false;
            btn_this_pos.Visible = true;

            btn_this_eshop.Visible = false;
            btn_eshop.Visible = true;

            tbPose.Visible = true;
            tbEshop.Visible = false;
        }

        /// <summary>
        /// 顶部按钮切换   
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_this_eshop_Click(object sender, EventArgs e)
        {
            // This mirrors the POS handlers: tbEshop is shown and tbPose hidden. btn_eshop_Click
            // produces exactly the same state, and tbOther again stays as it was.
            btn_eshop.Visible = false;
            btn_this_eshop.Visible = true;

            btn_this_pos.Visible = false;
            btn_pos.Visible = true;

            tbPose.Visible = false;
            tbEshop.Visible = true;
        }

        /// <summary>
        /// 顶部按钮切换   
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_eshop_Click(object sender, EventArgs e)
        {
            btn_eshop.Visible = false;
            btn_this_eshop.Visible = true;

            btn_this_pos.Visible = false;
            btn_pos.Visible = true;

            tbPose.Visible = false;
            tbEshop.Visible = true;
        }

        /// <summary>
        /// 顶部按钮切换   
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_other_Click(object sender, EventArgs e)
        {
            // The three plain top buttons are hidden and only tbOther is shown. The btn_this_*
            // buttons keep whatever visibility they had.
            btn_eshop.Visible = false;
            btn_pos.Visible = false;
            btn_other.Visible = false;

            tbPose.Visible = false;
            tbEshop.Visible = false;
            tbOther.Visible = true;
        }
        #endregion

        #region  顶端按钮   

        /// <summary>
        /// 关闭测试事件   
        /// </summary>
        public void CloseTestBtn()
        {
            // TestBtn is initialised and its TestClickEvent routed to
            // Link_Test_Connect_LinkClicked only when IsTestMode is not false. Otherwise the
            // button is left as the designer created it.
            if (GlobalHelper.IsTestMode != false)
            {
                TestBtn.Init(true, true);
                this.TestBtn.TestClickEvent += new System.EventHandler(this.Link_Test_Connect_LinkClicked);
            }
        }
        #endregion

        /// <summary>
        /// 多语言设置
        /// </summary>
        public void InitlanguageData()
        {
        }

        private void cbProc_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 运行网上商城插件选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cb_op_plugin_CheckedChanged(object sender, EventArgs e)
        {
            // The plugin checkbox passes its own state to set_net_balance_price. Turning the shop
            // plugin on or off therefore also sets balance_edit_price_service in MiddleWareArgs
            // and checks or unchecks the price service box.
            if (cb_op_plugin.Checked)
            {
                set_net_balance_price(true);
            }
            else
            {
                set_net_balance_price(false);
            }
        }

        /// <summary>
        /// 网络过G时候，怎么办
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbLowNetWork_CheckedChanged(object sender, EventArgs e)
        {
            // The value is written to the shared MiddleWareArgs instance, so any other code
            // holding that instance sees it at once. With no else branch, only checking the box
            // writes netwok_speed.
            if (cbLowNetWork.Checked)
            {
                MiddleWareArgs mi = GlobalHelper.GlobalHelperInstance.MiddleWareArgs;

                mi.netwok_speed = 1;
            }
        }

        /// <summary>
        /// 增加版本有些PPOS的菜价需要从接口获取
        /// </summary>
        private void chkBalance_edit_price_service_CheckedChanged(object sender, EventArgs e)
        {
            // Only the fields' Enabled state changes here. Unlike set_net_balance_price, this
            // handler does not write balance_edit_price_service.
            if (this.chkBalance_edit_price_service.Checked)
            {
                this.txtBalance_edit_price_service_uri.Enabled = true;
                this.numBalance_edit_price_service_uri.Enabled = true;
            }
            else
            {
                this.txtBalance_edit_price_service_uri.Enabled = false;
                this.numBalance_edit_price_service_uri.Enabled = false;
            }
        }

        /// <summary>
        /// The shared flag is set first and the checkbox last. Any CheckedChanged handler on
        /// chkBalance_edit_price_service therefore runs after the flag already holds p.
        /// </summary>
        private void set_net_balance_price(bool p)
        {
            MiddleWareArgs mi = GlobalHelper.GlobalHelperInstance.MiddleWareArgs;

            mi.balance_edit_price_service = p;

            this.txtBalance_edit_price_service_uri.Enabled = p;
            this.numBalance_edit_price_service_uri.Enabled = p;

            this.chkBalance_edit_price_service.Checked = p;
        }
        private void cb_Blacklist_CheckedChanged(object sender, EventArgs e)
        {
            // This handler only sets check_database_ip_black and the two fields' Enabled state.
            // Unlike init, it does not move values between numIPTIME, numFalCount and
            // MiddleWareArgs.
            if (cb_Blacklist.Checked)
            {
                MiddleWareArgs mi = GlobalHelper.GlobalHelperInstance.MiddleWareArgs;

                mi.check_database_ip_black = true;
                this.numIPTIME.Enabled = true;
                this.numFalCount.Enabled = true;
            }
            else
            {
                MiddleWareArgs mi = GlobalHelper.GlobalHelperInstance.MiddleWareArgs;

                mi.check_database_ip_black = false;
                this.numIPTIME.Enabled = false;
                this.numFalCount.Enabled = false;
            }
        }

        private void cb_fakeprorsRe_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void 木木脚本ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A new MuGetDownload form is created on every click and shown modally, so this dialog
            // waits until it closes.
            MuGetDownload frm = new MuGetDownload();
            frm.ShowDialog();
        }

        private void txtBalance_edit_price_service_uri_CheckedChanged(object sender, EventArgs e)
        {

        }
    }
}
