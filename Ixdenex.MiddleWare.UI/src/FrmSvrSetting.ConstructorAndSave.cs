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
    /// The settings form's constructor, the product list, the two save buttons and the close handler.
    /// </summary>
    public partial class FrmSvrSetting : FrmNewBase
    {
        public FrmSvrSetting()
        {
            InitializeComponent();
            // The values read from the database (service addresses, coordinates, registered
            // functions) can be shown only when the settings and the database connection loaded.
            ConnectionState = GlobalHelper._GlobalState;
            // GetCloudPayArgs fills the object passed in.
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

        /// <summary>
        /// Saves the base page: the product, the database server ("host,port" as OnLoadSetting
        /// reads it), its account and the middleware's port.
        /// </summary>
        private void bt_save_Click(object sender, EventArgs e)
        {
            MiddleWareArgs args = GlobalHelper._Global._MiddleWareArgs;
            if (args.Product != null && cbb_database.SelectedItem != null)
                args.Product.ProductType = (ProductType)cbb_database.SelectedItem;
            args.DatabaseServer = num_DatabasePort.Value > 0 ? tb_DatabaseServer.Text.Trim() + "," + num_DatabasePort.Value : tb_DatabaseServer.Text.Trim();
            args.DatabaseUID = tb_database_uid.Text.Trim();
            args.DatabasePWD = tb_database_pwd.Text;
            args.Port = (int)num_middlewarePort.Value;
            SaveArgs(args);
        }

        /// <summary>
        /// Saves the other page: the service and plug-in checks, restarts, logs and ports, which
        /// SaveServiceArgs writes under their own names and the next load reads back.
        /// </summary>
        private void btn_other_save_Click(object sender, EventArgs e)
        {
            MiddleWareArgs args = GlobalHelper._Global._MiddleWareArgs;
            args.CheckServiceState = cb_check_service_state.Checked;
            args.CheckServiceNumber = (int)num_check_service_number.Value;
            args.CheckServiceTime = (int)num_check_service_time.Value;
            args.CheckServiceRunState = cb_checkrunState.Checked;
            args.CheckServiceRunTime = (int)num_checkrunState_time.Value;
            args.SyncDateTime = cb_syncdatetime.Checked;
            args.MinRun = cb_minrun.Checked;
            args.AutoReStartSystem = cb_auto_restart_system.Checked;
            args.AutoReStartSystemTime = (int)num_auto_restart_system_time.Value;
            args.WritePayLog = cb_paylog.Checked;
            args.item_image_edit = cb_item_image_edit.Checked;
            args.HttpsTls = cb_https_tls.Checked;
            args.run_eshop_plugin = cb_run_eshop_plugin.Checked;
            args.balance_edit_price_service = cb_tld_edit_price_service.Checked;
            args.balance_edit_price_service_port = (int)num_tld_edit_price_service_port.Value;
            args.netwok_speed = (int)num_netwok_speed.Value;
            args.check_database_ip_black = cb_check_database_ip_black.Checked;
            args.check_database_ip_time = (int)num_check_database_ip_time.Value;
            args.check_database_ip_number = (int)num_check_database_ip_number.Value;
            args.fake_database_ports = tb_fakeDatabasePorts.Text.Trim();
            args.fake_desk_ports = tb_fakeDeskPorts.Text.Trim();
            SaveArgs(args);
        }

        /// <summary>
        /// The business layer checks the settings and writes them into the configuration file
        /// (appSettings), where the next load (FormClosed; under Mono, whose RefreshSection does
        /// not re-read appSettings, the next start) reads them back.
        /// </summary>
        private void SaveArgs(MiddleWareArgs args)
        {
            Business.Message msg = new Business.Message();
            if (GlobalHelper._Global.SaveServiceArgs(args, ref msg))
                MessageBox.Show("保存成功！");
            else
                MessageBox.Show(msg.ToString());
        }

        private void FrmSvrSetting_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The middleware's settings are read again, so what was changed here is what the
            // window uses next.
            GlobalHelper.ReCreateGlobalHelper();
        }
    }
}
