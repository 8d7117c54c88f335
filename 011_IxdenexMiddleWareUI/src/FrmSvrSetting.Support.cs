using System;
using System.Linq;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business.CloudPay;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Service;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.UI
{
    /// <summary>
    /// The members the settings form's code calls and the first commit does not hold: its
    /// constructor, its two message calls, the product list, the two save buttons and the close
    /// handler.
    /// </summary>
    public partial class FrmSvrSetting : FrmNewBase
    {
        public FrmSvrSetting()
        {
            InitializeComponent();
            // The values read from the database (service addresses, coordinates, registered
            // functions) can be shown only when the settings and the database connection loaded.
            ConnectionState = GlobalHelper._GlobalState;
            // LoadCloudPayArgs fills the object passed in.
            cloudPayArgs = new CloudPayArgs();
            // Clearing the logs stops the middleware and opens it again.
            StopService = () => MiddleWareController.Instance.Close();
            StartService = () => MiddleWareController.Instance.Open();
        }

        /// <summary>
        /// The products the middleware can serve, in the list whose selection OnLoadSetting sets
        /// to the saved product.
        /// </summary>
        private void BindServerProduct()
        {
            cbb_database.Items.Clear();
            cbb_database.Items.AddRange(Enum.GetValues(typeof(ProductType)).Cast<object>().ToArray());
        }

        /// <summary>A result the user confirms.</summary>
        private void ShowInfomation(string text)
        {
            MessageBox.Show(text);
        }

        /// <summary>A notice met while loading; it does not hold the form up.</summary>
        private void ShowMessage(string text)
        {
            new ShowMessageHelper().Show(text);
        }

        /// <summary>
        /// Saves the base page: the product, the database server ("host,port" as OnLoadSetting
        /// reads it), its account and the middleware's port.
        /// </summary>
        private void bt_save_Click(object sender, EventArgs e)
        {
            MiddleWareArgs args = GlobalHelper._Global._MiddleWareArgs;
            if (args.Product != null && cbb_database.SelectedItem != null)
                args.Product.ProductType = (ProductType)cbb_database.SelectedItem;
            args.DatabaseServers = num_DatabasePort.Value > 0 ? tb_DatabaseServer.Text.Trim() + "," + num_DatabasePort.Value : tb_DatabaseServer.Text.Trim();
            args.Database_Uid = tb_database_uid.Text.Trim();
            args.Database_Pwd = tb_database_pwd.Text;
            args.MiddeleWarePort = (int)num_middlewarePort.Value;
            SaveArgs(args);
        }

        /// <summary>
        /// Saves the other page: the service and plug-in checks, restarts, logs and ports.
        /// </summary>
        private void btn_other_save_Click(object sender, EventArgs e)
        {
            MiddleWareArgs args = GlobalHelper._Global._MiddleWareArgs;
            args.EnableOmcService = cb_check_service_state.Checked;
            args.OmcServiceCheckCount = (int)num_check_service_number.Value;
            args.OmcServiceCheckInterval = (int)num_check_service_time.Value;
            args.EnablePlugin = cb_checkrunState.Checked;
            args.PluginCheckInterval = (int)num_checkrunState_time.Value;
            args.EnableSyncServerDataTime = cb_syncdatetime.Checked;
            args.EnableMinRun = cb_minrun.Checked;
            args._EnableAutoRestartSystem = cb_auto_restart_system.Checked;
            args._AutoRestartSystemTime = (int)num_auto_restart_system_time.Value;
            args._PayLog = cb_paylog.Checked;
            args.EnableItemImageService = cb_item_image_edit.Checked;
            args.EnableHttpsTls = cb_https_tls.Checked;
            args.EnableRunEShopPlugin = cb_run_eshop_plugin.Checked;
            args.EnableTldEditProceService = cb_tld_edit_price_service.Checked;
            args.TldEditProceService_Port = (int)num_tld_edit_price_service_port.Value;
            args._ServerNetworkWave = (int)num_netwok_speed.Value;
            args._EnableCheckDbIpAdrressBlack = cb_check_database_ip_black.Checked;
            args._CheckDbIpAdrressTime = (int)num_check_database_ip_time.Value;
            args._CheckDatabaseIpNumber = (int)num_check_database_ip_number.Value;
            args.FakeDatabasePorts = tb_fakeDatabasePorts.Text.Trim();
            args.FakeDeskPorts = tb_fakeDeskPorts.Text.Trim();
            SaveArgs(args);
        }

        /// <summary>
        /// The business layer writes the settings into the configuration file, where the next
        /// load (FormClosed) reads them back.
        /// </summary>
        private void SaveArgs(MiddleWareArgs args)
        {
            Business.Message msg = new Business.Message();
            if (GlobalHelper._Global.SaveServiceArgs(args, ref msg))
                ShowInfomation("保存成功！");
            else
                ShowInfomation(msg.ToString());
        }

        private void FrmSvrSetting_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The middleware's settings are read again, so what was changed here is what the
            // window uses next.
            GlobalHelper.ReCreateGlobalHelper();
        }
    }
}
