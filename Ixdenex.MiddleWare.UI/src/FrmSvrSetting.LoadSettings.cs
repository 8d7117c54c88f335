/*
 * Fills the server settings form from the global middleware arguments, system options and hosts
 * file records, then decides which tabs and payment buttons the user sees. FrmSvrSetting_Load runs
 * when the form opens. It trims the tab set according to ConnectionState, calls BindServerProduct
 * and then OnLoadSetting, sets the state of every payment button, and finally reads the cloud-pay
 * settings to enable or disable the direct pay buttons. OnLoadSetting has two separate try blocks,
 * so a failure while copying the settings still lets the hosts lookup run. Every exception is
 * shown to the user in a message box and never rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business.CloudPay;
using Ixdenex.MiddleWare.Service;
using Tiger.Utility;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.UI
{
    public partial class FrmSvrSetting : FrmNewBase
    {
        /// <summary>
        /// Copies the current settings into the controls. Nothing happens in the first block when
        /// _MiddleWareArgs is null, but the hosts lookup still runs. Assigning a
        /// NumericUpDown.Value outside its Minimum/Maximum throws, which skips every later step of
        /// the first block and shows the exception text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnLoadSetting()
        {
            try
            {
                if (GlobalHelper._Global._MiddleWareArgs != null)
                {
                    cbb_database.SelectedItem = GlobalHelper._Global._MiddleWareArgs.ProductType;

                    // DatabaseServer may hold "host,port". For example, "dbhost,1433" gives the
                    // server box "dbhost" and the port 1433. Only the first two comma-separated
                    // parts are used. Without a comma, the port box keeps its previous value.
                    if (GlobalHelper._Global._MiddleWareArgs.DatabaseServer.Contains(','))
                    {
                        tb_DatabaseServer.Text = GlobalHelper._Global._MiddleWareArgs.DatabaseServer.Split(new char[] { ',' })[0];
                        num_DatabasePort.Value = ConvertHelper.StringToDecimal(GlobalHelper._Global._MiddleWareArgs.DatabaseServer.Split(new char[] { ',' })[1]);
                    }
                    else
                    {
                        tb_DatabaseServer.Text = GlobalHelper._Global._MiddleWareArgs.DatabaseServer;
                    }

                    // This port can be replaced below if the local service address parses and
                    // carries its own port.
                    num_middlewarePort.Value = ConvertHelper.StringToDecimal(GlobalHelper._Global._MiddleWareArgs.Port.ToString());

                    cb_check_service_state.Checked = GlobalHelper._Global._MiddleWareArgs.CheckServiceState;
                    num_check_service_number.Value = ConvertHelper.StringToDecimal(GlobalHelper._Global._MiddleWareArgs.CheckServiceNumber);
                    num_check_service_time.Value = ConvertHelper.StringToDecimal(GlobalHelper._Global._MiddleWareArgs.CheckServiceTime);
                    cb_checkrunState.Checked = GlobalHelper._Global._MiddleWareArgs.CheckServiceRunState;
                    num_checkrunState_time.Value = ConvertHelper.StringToDecimal(GlobalHelper._Global._MiddleWareArgs.CheckServiceRunTime);

                    cb_syncdatetime.Checked = GlobalHelper._Global._MiddleWareArgs.SyncDateTime;
                    cb_minrun.Checked = GlobalHelper._Global._MiddleWareArgs.MinRun;

                    tb_database_uid.Text = GlobalHelper._Global._MiddleWareArgs.DatabaseUID;

                    tb_database_pwd.Text = GlobalHelper._Global._MiddleWareArgs.DatabasePWD;

                    cb_auto_restart_system.Checked = GlobalHelper._Global._MiddleWareArgs.AutoReStartSystem;
                    num_auto_restart_system_time.Value = ConvertHelper.StringToDecimal(GlobalHelper._Global._MiddleWareArgs.AutoReStartSystemTime);

                    cb_paylog.Checked = GlobalHelper._Global._MiddleWareArgs.WritePayLog;

                    cb_item_image_edit.Checked = GlobalHelper._Global._MiddleWareArgs.item_image_edit;

                    cb_https_tls.Checked = GlobalHelper._Global._MiddleWareArgs.HttpsTls;

                    cb_run_eshop_plugin.Checked = GlobalHelper._Global._MiddleWareArgs.run_eshop_plugin;

                    cb_tld_edit_price_service.Checked = GlobalHelper._Global._MiddleWareArgs.balance_edit_price_service;
                    num_tld_edit_price_service_port.Value = ConvertHelper.StringToDecimal(GlobalHelper._Global._MiddleWareArgs.balance_edit_price_service_port);

                    num_netwok_speed.Value = ConvertHelper.StringToDecimal(GlobalHelper._Global._MiddleWareArgs.netwok_speed);
                    cb_check_database_ip_black.Checked = GlobalHelper._Global._MiddleWareArgs.check_database_ip_black;
                    num_check_database_ip_time.Value = ConvertHelper.StringToDecimal(GlobalHelper._Global._MiddleWareArgs.check_database_ip_time);
                    num_check_database_ip_number.Value = ConvertHelper.StringToDecimal(GlobalHelper._Global._MiddleWareArgs.check_database_ip_number);
                    cb_check_database_ip_black.Checked = GlobalHelper._Global._MiddleWareArgs.check_database_ip_black;

                    tb_fakeDatabasePorts.Text = GlobalHelper._Global._MiddleWareArgs.fake_database_ports;
                    tb_fakeDeskPorts.Text = GlobalHelper._Global._MiddleWareArgs.fake_desk_ports;

                    ProductType productType = GlobalHelper._Global._MiddleWareArgs.ProductType;

                    // Product types not listed here leave these buttons as they are. SanQi falls
                    // into the second group here and is also handled by the check below.
                    switch (productType)
                    {
                        case ProductType.CL:
                        case ProductType.SQB:
                        case ProductType.TLD:
                        case ProductType.ZZT:
                        case ProductType.MobileShop:
                        case ProductType.MobileStore:
                            ubtn_mobile.Visible = true;
                            break;
                        case ProductType.SanQiLite:
                        case ProductType.SanQi:
                            ubtn_lqb.Visible = false;
                            ubtn_bestpay.Visible = false;
                            ubtn_app.Visible = false;
                            break;
                    }

                    if (productType == ProductType.SanQi)
                    {
                        tabControl1.TabPages.Remove(tab_daysumBak);
                        ubtn_integralpay.Visible = false;
                    }

                    tb_lockPass.Text = GlobalHelper.GetLockPass();

                    if (ConnectionState)
                    {
                        // This check runs only with a connection, because the option values come
                        // through the global system options.
                        if (string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("YunPayAddress", "")))
                        {
                            ubtn_yunpay.Visible = false;
                        }

                        string localAddress = GlobalHelper._Global.GetSysOptionValue("LocalServiceAddress", "");
                        string internetAddress = GlobalHelper._Global.GetSysOptionValue("InternetServiceAddress", "");

                        // The warning does not stop loading. It switches to the base settings tab,
                        // and the addresses are still parsed and may leave the boxes unchanged.
                        if (string.IsNullOrEmpty(localAddress) || string.IsNullOrEmpty(internetAddress))
                        {
                            new ShowMessageHelper().Show("服务地址未配置，请检查");
                            tabControl1.SelectTab(tab_baseSetting);
                        }

                        // The raw local address is kept in old_address before parsing, even when
                        // it is empty.
                        old_address = localAddress;

                        // linkAddress is reused for both parses. Each text box is written only
                        // when its own parse succeeds.
                        LinkAddrss linkAddress;

                        if (LinkAddressHelper.ParseLinkAddress(localAddress, out linkAddress))
                        {
                            txt_local_address.Text = linkAddress.Url;
                            num_middlewarePort.Value = ConvertHelper.StringToDecimal(linkAddress.Port);
                        }

                        if (LinkAddressHelper.ParseLinkAddress(internetAddress, out linkAddress))
                        {
                            txt_internet_address.Text = linkAddress.Url;
                            num_internet_port.Value = ConvertHelper.StringToDecimal(linkAddress.Port);
                        }

                        // The cast needs GetDBHelper to return an MSSqlDbExecutor. Any other type
                        // throws InvalidCastException, which the catch below reports. The grid is
                        // bound through bsCoordinates rather than directly to the loaded data.
                        bsCoordinates.DataSource = LocationService.LoadCordinatesFromDb(GlobalHelper._Global._MiddleWareArgs.ProductType, (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper(), true);
                        dgvCoordinates.DataSource = bsCoordinates;
                        dgvCoordinates.AutoResizeColumns();
                    }
                    else
                    {
                        new ShowMessageHelper().Show("中间件IP端口配置基本信息文件缺失，请检查");
                    }
                }
            }
            catch (Exception ex)
            {
                new ShowMessageHelper().Show(ex.ToString());
            }
            //服务端配置增加域名IP地址配置信息

            try
            {
                // The hosts records are read once and looked up by the exact text of each domain
                // box, so those boxes must already hold their domains. A domain with no record
                // leaves its IP box unchanged. ipaddress is reused as the out target for every
                // lookup.
                string ipaddress = null;
                Dictionary<string, string> hostRecords = HostsHelper.GetHostRecords();
                if (hostRecords.TryGetValue(this.tb_alipay_domain.Text, out ipaddress))
                {
                    tb_alipay_domain_ip.Text =  ipaddress;
                }
                if (hostRecords.TryGetValue(this.tb_wechat_domain.Text, out ipaddress))
                {
                    tb_wechat_domain_ip.Text = ipaddress;
                }
                if (hostRecords.TryGetValue(this.tb_wechat_domain2.Text, out ipaddress))
                {
                    tb_wechat_domain2_ip.Text = ipaddress;
                }
                if (hostRecords.TryGetValue(this.tb_leshua_domain.Text, out ipaddress))
                {
                    tb_leshua_domain_ip.Text = ipaddress;
                }
                if (hostRecords.TryGetValue(this.tb_leshua_domain2.Text, out ipaddress))
                {
                    tb_leshua_domain2_ip.Text = ipaddress;
                }
            }
            catch (Exception ex)
            {
                new ShowMessageHelper().Show(string.Format("查询IP地址新配置出错{0}", ex.ToString()));
            }
        }

        /// <summary>
        /// Load handler for the form. BindServerProduct runs before OnLoadSetting, which then
        /// selects the configured ProductType in cbb_database.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FrmSvrSetting_Load(object sender, EventArgs e)
        {
            // This is set before the DesignMode check, so the grid edits on enter in the designer
            // too. Everything after the check runs only at run time.
            dgvCoordinates.EditMode = DataGridViewEditMode.EditOnEnter;

            if (DesignMode)
            {
                return;
            }

            BtnCloseIsExit = true;
            BtnHelpVisible = false;
            BtnMinVisible = false;

            // tabPage3 is removed in every case, whatever the connection state.
            tabControl1.TabPages.Remove(tabPage3);

            if (ConnectionState)
            {
                tabControl1.SelectTab(tab_maddlewareRegeditSetting);
            }
            else
            {
                // Without a connection, the tabs that need database or registration settings are
                // removed. OnLoadSetting, which runs later, may try to remove tab_daysumBak again.
                tabControl1.TabPages.Remove(tab_daysumBak);
                tabControl1.TabPages.Remove(tab_maddlewareRegeditSetting);
                tabControl1.TabPages.Remove(tab_otherRegeditSetting);
            }

            BindServerProduct();
            OnLoadSetting();
            ubtn_yunpay.Visible = false;
            // Each button is given SetState(true, x). The second argument is true for the direct
            // payment buttons and false for the order, delivery, coupon and query buttons.
            ubtn_alipay.SetState(true, true);
            ubtn_alipayscanbuy.SetState(true, false);
            ubtn_app.SetState(true, false);
            ubtn_autobuy.SetState(true, false);
            ubtn_mobileautobuy.SetState(true, false);
            ubtn_bestpay.SetState(true, true);
            ubtn_integralpay.SetState(true, true);
            ubtn_lqb.SetState(true, true);
            ubtn_mobile.SetState(true, false);
            ubtn_okpay.SetState(true, true);
            ubtn_supplierquery.SetState(true, false);
            ubtn_tigerpay.SetState(true, true);
            ubtn_umpay.SetState(true, true);
            ubtn_wechat.SetState(true, true);
            ubtn_wechatscanbuy.SetState(true, false);
            ubtn_yunpay.SetState(true, true);
            ubtn_omc.SetState(true, false);
            ubtn_prize.SetState(true, false);
            ubtn_meituan.SetState(true, false);
            ubtn_ele.SetState(true, false);
            ubtn_jd.SetState(true, false);
            ubtn_mashangfangxin.SetState(true, false);
            ubtn_douyinCoupon.SetState(true, false);
            ubtn_ksCoupon.SetState(true, false);
            ubtn_aliCoupon.SetState(true, false);

            // utility is created only when it is still null, so later loads reuse the existing
            // instance. Creating it reads _MiddleWareArgs outside any try block, so
            // _MiddleWareArgs must be non-null at this point.
            CloudPayTransformUtility thisManage = utility;
            if (thisManage == null)
            {
                utility = new CloudPayTransformUtility(GlobalHelper._Global._MiddleWareArgs.ProductType, GlobalHelper._Global._MiddleWareArgs.Port, (string)GlobalHelper._Global.GetConnectionString());
            }

            // The flags tested below are read from cloudPayArgs after this call.
            utility.GetCloudPayArgs(cloudPayArgs);

            // Either cloud-pay flag disables the direct Alipay, WeChat and ixdenex-pay buttons
            // and hides the coordinate editor.
            if (!cloudPayArgs.EnableMiddlewarePay || cloudPayArgs.Enabled)
            {
                // The chained assignment sets all three Enabled properties to false.
                ubtn_alipay.Enabled = ubtn_wechat.Enabled = ubtn_tigerpay.Enabled = false;
                groupBoxCoordinates.Visible = false;
                lblCloudPayText.Visible = true;

                // Traced cases: EnableMiddlewarePay false with Enabled false shows the label with
                // its designer text. Both flags true show the label with the cloud-pay mode text.
                // EnableMiddlewarePay true with Enabled false takes the else branch and hides the
                // label.
                if (cloudPayArgs.EnableMiddlewarePay)
                {
                    lblCloudPayText.Text = "云支付模式";
                }
            }
            else
            {
                lblCloudPayText.Visible = false;
            }
        }
    }
}
