/*
 * A settings panel for new VIP cards that reads and writes ten named values through VipSource. On
 * load it fills the type, region and cashier lists, then asks for the ten settings and copies each
 * returned value into its control. Saving gathers the same ten keys from the controls and hands
 * them back. Both handlers use the same key strings, so a key renamed in one must also be renamed
 * in the other. Any exception is shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Newtonsoft.Json;
using System.Management;
using System.Web;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility;
using System.ServiceModel.Channels;
using Ixdenex.TOBPService.Client;
using System.ServiceModel;

namespace Ixdenex.MiddleWare.UI.Action.WechatScanCodeBuy
{
    public partial class UVipInitSet : UserControl
    {
        public UVipInitSet()
        {
            InitializeComponent();
        }

        /// <summary>Where the settings are read and saved: the scan-code-buy helper's tables.</summary>
        internal virtual IVipInitSource VipSource
        {
            get { return ScanCodeBuyHelper._scbHelper; }
        }

        private void btn_saveSetting_Click(object sender, EventArgs e)
        {
            try
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                // If a list is empty, SelectedValue is null and ToString throws; the catch below
                // shows the error and nothing is saved.
                dic.Add("VipType", cmb_vip_type.SelectedValue.ToString());
                dic.Add("VipRegion", cmb_vip_region.SelectedValue.ToString());
                dic.Add("VipValidNum", num_validmonth.Value.ToString());
                dic.Add("VipUser", cmb_user.SelectedValue.ToString());
                dic.Add("VipPrefix", tb_vip_prefix.Text);
                dic.Add("VipSuffix", tb_vip_suffix.Text);
                dic.Add("VipInitFlowNo", tb_vip_init_flowno.Text);
                dic.Add("VipInitIntegral", tb_vip_init_integral.Text);
                // The check boxes are stored as "1" or "0"; loading treats only "1" as checked.
                dic.Add("VipJumpFlowNo4", cb_jump_4.Checked ? "1" : "0");
                dic.Add("VipJumpFlowNo7", cb_jump_7.Checked ? "1" : "0");

                string info = "";
                // The source writes its result message into info, which is then shown to the user.
                VipSource.SetVipInitSetting(dic, ref info);
                MessageBox.Show(info);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void UVipSet_Load(object sender, EventArgs e)
        {
            try
            {
                List<ListSource> li_ListSources = VipSource.GetVipType();
                // The lists must be bound before the stored settings are applied below, so that
                // stored codes can be matched against the Code values of the bound items.
                cmb_vip_type.DataSource = li_ListSources;
                cmb_vip_type.DisplayMember = "Name";
                cmb_vip_type.ValueMember = "Code";

                List<ListSource> li_ListSources_Region = VipSource.GetVipRegion();
                cmb_vip_region.DataSource = li_ListSources_Region;
                cmb_vip_region.DisplayMember = "Name";
                cmb_vip_region.ValueMember = "Code";

                List<ListSource> li_ListSources_User = VipSource.GetVipUser();
                cmb_user.DataSource = li_ListSources_User;
                cmb_user.DisplayMember = "Name";
                cmb_user.ValueMember = "Code";

                List<string> q_values = new List<string> {
                    "VipType",
                    "VipRegion",
                    "VipValidNum",
                    "VipUser",
                    "VipPrefix",
                    "VipSuffix",
                    "VipInitFlowNo",
                    "VipInitIntegral",
                    "VipJumpFlowNo4",
                    "VipJumpFlowNo7"
                };
                Dictionary<string, string> dic = VipSource.GetVipInitSetting(q_values);
                // Only keys present in the result are applied; a missing key leaves the designer
                // default, such as 12 months, and an unknown key is ignored.
                foreach (string key in dic.Keys)
                {
                    switch (key)
                    {
                        case "VipType":
                            cmb_vip_type.SelectedValue = dic[key];
                            break;
                        case "VipRegion":
                            cmb_vip_region.SelectedValue = dic[key];
                            break;
                        case "VipValidNum":
                            // Text that is not a number, or a value outside the control's range,
                            // throws here. The rest of the loop is then skipped, and the error is
                            // shown.
                            num_validmonth.Value = decimal.Parse(dic[key]);
                            break;
                        case "VipUser":
                            cmb_user.SelectedValue = dic[key];
                            break;
                        case "VipPrefix":
                            tb_vip_prefix.Text = dic[key];
                            break;
                        case "VipSuffix":
                            tb_vip_suffix.Text = dic[key];
                            break;
                        case "VipInitFlowNo":
                            tb_vip_init_flowno.Text = dic[key];
                            break;
                        case "VipInitIntegral":
                            tb_vip_init_integral.Text = dic[key];
                            break;
                        case "VipJumpFlowNo4":
                            cb_jump_4.Checked = dic[key] == "1";
                            break;
                        case "VipJumpFlowNo7":
                            cb_jump_7.Checked = dic[key] == "1";
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
    }
}
