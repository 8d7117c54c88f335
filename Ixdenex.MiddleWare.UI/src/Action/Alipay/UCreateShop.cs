/*
 * Builds a WinForms panel for registering a store with Alipay. The constructor loads the existing
 * store-to-flow map from the Alipay helper and warns if the app ID or authorized token is missing.
 * Cascading combo boxes narrow province to city to district, and first-level to third-level
 * category; each selection change asks the helper for the next list. The create button validates
 * the form, copies the form's fields into an AlipayShopInfo and submits it through
 * CreateAlipayShop. On success it records the store under its StoreId in the helper's branch map
 * and in the local flow map, then calls SetAlipayCacheData.
 */
using System;

using System.Collections.Generic;

using System.ComponentModel;



using System.Linq;


using System.Windows.Forms;

using System.Management;




using Newtonsoft.Json;



using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.UI.Action.Alipay

{
    public partial class UCreateShop : UserControl

    {

        /// <summary>
        /// Maps store IDs to the flow ID returned when that store's create request was accepted.
        /// GetAlipayFlowID fills it in the constructor and again before each create, and it is used
        /// to reject a store ID that already has an entry.
        /// </summary>
        Dictionary<string, string> branchAlipayFlow = new Dictionary<string, string>();

        /// <summary>
        /// Reset to empty after a successful create request.
        /// </summary>
        string ShopID = "";

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label label8;

        private System.Windows.Forms.TextBox tb_other_authorization;

        private System.Windows.Forms.Button btn_other_authorization;

        private System.Windows.Forms.Label label6;

        private System.Windows.Forms.Label lab_message;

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

        private System.Windows.Forms.Label label39;

        private System.Windows.Forms.Button btn_business_certificate;

        private System.Windows.Forms.Label label38;

        private System.Windows.Forms.Button btn_licence;

        private System.Windows.Forms.Label label37;

        private System.Windows.Forms.Label label40;

        private System.Windows.Forms.ComboBox cmb_store_id;

        private System.Windows.Forms.Label label36;

        private System.Windows.Forms.Button btn_queryState;

        private System.Windows.Forms.Button btn_logo_image;

        private System.Windows.Forms.Button btn_audit_images;

        private System.Windows.Forms.Button btn_auth_letter;

        private System.Windows.Forms.Button btn_main_image;

        private System.Windows.Forms.Button btn_longitudeAndlatitude;

        private System.Windows.Forms.Label label34;

        private System.Windows.Forms.Label label33;

        private System.Windows.Forms.Label label32;

        private System.Windows.Forms.Label label31;

        private System.Windows.Forms.Label label30;

        private System.Windows.Forms.Label label29;

        private System.Windows.Forms.Label label28;

        private System.Windows.Forms.Label label25;

        private System.Windows.Forms.Label label15;

        private System.Windows.Forms.TextBox tb_logo_image;

        private System.Windows.Forms.TextBox tb_auth_letter;

        private System.Windows.Forms.TextBox tb_main_image;

        private System.Windows.Forms.MaskedTextBox tb_business_time;

        private System.Windows.Forms.MaskedTextBox tb_longitudeAndlatitude;

        private System.Windows.Forms.Button btn_createBranch;

        private System.Windows.Forms.ComboBox cmb_category3;

        private System.Windows.Forms.ComboBox cmb_category2;

        private System.Windows.Forms.CheckBox cb_box;

        private System.Windows.Forms.CheckBox cb_no_smoking;

        private System.Windows.Forms.Label label23;

        private System.Windows.Forms.TextBox tb_avg_price;

        private System.Windows.Forms.Label label18;

        private System.Windows.Forms.TextBox tb_value_added;

        private System.Windows.Forms.Label label17;

        private System.Windows.Forms.CheckBox cb_is_operating_online;

        private System.Windows.Forms.CheckBox cb_parking;

        private System.Windows.Forms.CheckBox cb_wifi;

        private System.Windows.Forms.Label label16;

        private System.Windows.Forms.GroupBox groupBox1;

        private System.Windows.Forms.RichTextBox rtb_audit_images;

        private System.Windows.Forms.Label label14;

        private System.Windows.Forms.TextBox tb_notify_mobile;

        private System.Windows.Forms.Label label13;

        private System.Windows.Forms.TextBox tb_contact_number;

        private System.Windows.Forms.Label label12;

        private System.Windows.Forms.Label label11;

        private System.Windows.Forms.RichTextBox rtb_address;

        private System.Windows.Forms.Label label10;

        private System.Windows.Forms.ComboBox cmb_district_code;

        private System.Windows.Forms.ComboBox cmb_city_code;

        private System.Windows.Forms.ComboBox cmb_province_code;

        private System.Windows.Forms.Label label7;

        private System.Windows.Forms.TextBox tb_mainBranchName;

        private System.Windows.Forms.Label label5;

        private System.Windows.Forms.Label label4;

        private System.Windows.Forms.TextBox tb_brandName;

        private System.Windows.Forms.Label label3;

        private System.Windows.Forms.ComboBox cmb_category1;

        private System.Windows.Forms.Label label2;

        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.Label label9;

        public UCreateShop()

        {

            InitializeComponent();

            // GetAlipayFlowID fills branchAlipayFlow by reference; message receives any text from
            // the helper but the constructor does not display it.
            string message = "";

            ((AlipayHelper)HelperFactory.CreateAlipayInstance())

                .GetAlipayFlowID(ref  branchAlipayFlow, ref message);

            // Returning here only skips the rest of the constructor, so the control is still built
            // and shown. btn_createBranch_Click checks the app ID and token again at click time.
            if (((AlipayHelper)HelperFactory.CreateAlipayInstance())._AlipayInfo == null

                || string.IsNullOrEmpty(((AlipayHelper)HelperFactory.CreateAlipayInstance())._AlipayInfo.AlipayAppID)

                || string.IsNullOrEmpty(((AlipayHelper)HelperFactory.CreateAlipayInstance())._AlipayInfo.AlipayAppAuthorizedToken))

            {

                MessageBox.Show("未初始化支付宝接口参数，请先初始化参数");

                return;

            }

        }



        /// <summary>

        /// 创建门店

        /// </summary>

        private void btn_createBranch_Click(object sender, EventArgs e)

        {

            try

            {

                // The app ID is checked first and then the token, so each case shows its own
                // message.
                if (string.IsNullOrEmpty(((AlipayHelper)HelperFactory.CreateAlipayInstance())._AlipayInfo.AlipayAppID))

                {

                    MessageBox.Show("未初始化支付宝接口参数，请先初始化参数");

                    return;

                }

                if (string.IsNullOrEmpty(((AlipayHelper)HelperFactory.CreateAlipayInstance())._AlipayInfo.AlipayAppAuthorizedToken))

                {

                    MessageBox.Show("未授权获取TOKEN，请先绑定支付宝授权");

                    return;

                }

                // Refreshes branchAlipayFlow from the helper so the duplicate check below uses the
                // helper's current map rather than the one loaded at construction.
                string message = "";

                ((AlipayHelper)HelperFactory.CreateAlipayInstance()).GetAlipayFlowID(ref branchAlipayFlow, ref message);

                // If no store ID is selected, SelectedItem is null and ToString throws; the catch
                // at the end then shows the exception text.
                if (branchAlipayFlow.Keys.Contains(this.cmb_store_id.SelectedItem.ToString()))

                {

                    MessageBox.Show("门店编号已存在");

                    return;

                }

                if ((string.IsNullOrEmpty(this.tb_mainBranchName.Text)))

                {

                    MessageBox.Show("门店名称不能为空");

                    return;

                }

                // Split on commas counts entries, with no trimming or URL check. For example,
                // "a.jpg,b.jpg,c.jpg" gives 3 parts and passes, and "a.jpg,b.jpg" gives 2 and is
                // rejected. An empty box splits into one empty part and is also rejected.
                if ((this.rtb_audit_images.Text.Split(',').Count() < 3))

                {

                    MessageBox.Show("门头照片数量至少3张，多张照片请用英文逗号[,]隔开");

                    return;

                }

                if ((string.IsNullOrEmpty(this.rtb_address.Text)))

                {

                    MessageBox.Show("地址详细不能为空");

                    return;

                }

                if ((string.IsNullOrEmpty(this.tb_longitudeAndlatitude.Text)))

                {

                    MessageBox.Show("经纬度不能为空");

                    return;

                }

                if ((string.IsNullOrEmpty(this.tb_main_image.Text)))

                {

                    MessageBox.Show("门店主图URL地址不能为空");

                    return;

                }

                if ((string.IsNullOrEmpty(this.tb_avg_price.Text)))

                {

                    MessageBox.Show("门店人均消费最低价不能为空");

                    return;

                }

                // Clears text boxes whose Text still equals their Tag, so that text is not sent as
                // a real value. Only direct children of the control are visited; text boxes nested
                // inside groupBox1 or other containers are not touched.
                foreach (Control item in this.Controls)

                {

                    if (item is TextBox && item.Tag != null && item.Tag.ToString() == item.Text)

                    {

                        item.Text = "";

                    }

                }

                if (string.IsNullOrEmpty(((AlipayHelper)HelperFactory.CreateAlipayInstance())._AlipayInfo.AlipayAppAuthorizedToken))

                {

                    MessageBox.Show("未授权获取TOKEN，请先绑定支付宝授权");

                    return;

                }

                // This checks the helper's stored AlipayAuthLetter. It is separate from
                // tb_auth_letter, whose text is copied into LicenseAuthLetter below.
                if (string.IsNullOrEmpty(((AlipayHelper)HelperFactory.CreateAlipayInstance())._AlipayInfo.AlipayAuthLetter))

                {

                    MessageBox.Show("授权函为空");

                    return;

                }

                AlipayShopInfo branch = new AlipayShopInfo();

                branch.StoreId = this.cmb_store_id.SelectedItem.ToString();

                // The category and area combo boxes hold AlipayBranchItemTypeInfo and AreaInfo
                // items. If one has no selection, the as-cast yields null and reading its code
                // throws, which ends in the catch.
                branch.ThirdPartyType = (this.cmb_category3.SelectedItem as AlipayBranchItemTypeInfo).ThirdPartyTypeCode;

                branch.BrandName = this.tb_brandName.Text;

                branch.BrandLogo = this.tb_logo_image.Text;

                branch.MainShopName = this.tb_mainBranchName.Text;

                branch.Alias = "";

                branch.ProvinceCode = (this.cmb_province_code.SelectedItem as AreaInfo).AraeCode;

                branch.CityCode = (this.cmb_city_code.SelectedItem as AreaInfo).AraeCode;

                branch.DistrictCode = (this.cmb_district_code.SelectedItem as AreaInfo).AraeCode;

                branch.Address = this.rtb_address.Text;

                // The masked box holds "longitude,latitude"; for "120.1,30.2", Longitude gets
                // "120.1" and Latitude gets "30.2". Text without a comma makes the [1] index
                // throw.
                branch.Longitude = this.tb_longitudeAndlatitude.Text.Split(',')[0];

                branch.Latitude = this.tb_longitudeAndlatitude.Text.Split(',')[1];

                branch.ContactNumber = this.tb_contact_number.Text;

                branch.NotifyMobile = this.tb_notify_mobile.Text;

                branch.MainShopImages = this.tb_main_image.Text;

                branch.AuditImages = this.rtb_audit_images.Text;

                branch.BusinessTime = this.tb_business_time.Text;

                branch.FreeWifi = this.cb_wifi.Checked;

                branch.FreeParking = this.cb_parking.Checked;

                branch.TicketCode = this.tb_value_added.Text;

                // Must be a whole number: "45" becomes 45, while "45.5" or letters throw
                // FormatException and the catch shows it.
                branch.AvgPrice = int.Parse(this.tb_avg_price.Text);

                branch.SpecialLicenceNo = this.tb_licence.Text;

                branch.LicenceNo = this.tb_licence_code.Text;

                branch.LicenceName = this.tb_licence_name.Text;

                branch.BusinessCertificate = this.tb_business_certificate.Text;

                branch.LicenseExpires = this.tb_business_certificate_expires.Text;

                branch.LicenseAuthLetter = this.tb_auth_letter.Text;

                branch.IsOperatingOnline = this.cb_is_operating_online.Checked;

                branch.OperatingLicenceNo = this.tb_other_authorization.Text;

                branch.OperatingLicenceName = "";

                branch.NoSmoking = this.cb_no_smoking.Checked;

                branch.Box = this.cb_box.Checked;

                // A new GUID string is generated for every submission, so submitting the same
                // store twice gives different ShopPoiId values.
                branch.ShopPoiId = Guid.NewGuid().ToString();

                string shopid = "";

                string flowid = "";

                // CreateAlipayShop returns the new shop ID and flow ID by reference. On failure,
                // message carries the helper's error text and is shown as is.
                if (!((AlipayHelper)HelperFactory.CreateAlipayInstance()).CreateAlipayShop(branch, ref shopid, ref flowid, ref  message))

                {

                    MessageBox.Show(message);

                }

                else

                {

                    // Any existing entry for this StoreId is removed before Add, so resubmitting a
                    // store replaces its stored AlipayShopInfo instead of adding a second one.
                    if (((AlipayHelper)HelperFactory.CreateAlipayInstance()).AlipayBranchs.ContainsKey(branch.StoreId)) ((AlipayHelper)HelperFactory.CreateAlipayInstance()).AlipayBranchs.Remove(branch.StoreId);

                    ((AlipayHelper)HelperFactory.CreateAlipayInstance()).AlipayBranchs.Add(branch.StoreId, branch);

                    // branchAlipayFlow is a Dictionary, and Add throws ArgumentException on a
                    // duplicate key. Removing first lets the new flow ID replace the old one.
                    if (branchAlipayFlow.ContainsKey(branch.StoreId)) branchAlipayFlow.Remove(branch.StoreId);

                    branchAlipayFlow.Add(branch.StoreId, flowid);

                    ((AlipayHelper)HelperFactory.CreateAlipayInstance()).SetAlipayCacheData();

                    // Both maps are updated before SetAlipayCacheData is called, so the helper
                    // sees the new branch and its flow ID together.
                    this.ShopID = "";

                    MessageBox.Show("创建门店请求已提交，请等待支付宝账户创建结果");

                    System.Threading.Thread thread = new System.Threading.Thread(delegate ()

                    {

                    });

                    thread.Start();

                }

            }

            catch (Exception eee)

            {

                // Any exception from the steps above is caught here, including null selections and
                // parse errors. Its full ToString text, with the stack trace, is shown, and
                // nothing is submitted if the failure happened before CreateAlipayShop.
                MessageBox.Show(eee.ToString());

                return;

            }

        }



        /// <summary>

        /// 省份变化更换城市

        /// </summary>

        private void cmb_province_code_SelectedIndexChanged(object sender, EventArgs e)

        {

            // Replaces the city list with the areas the helper returns for the selected province
            // code. Items display AreaName and use AraeCode as their value, which the create
            // handler reads back through AreaInfo.
            this.cmb_city_code.DataSource = ((AlipayHelper)HelperFactory.CreateAlipayInstance()).GetAreas((this.cmb_province_code.SelectedItem as AreaInfo).AraeCode);

            this.cmb_city_code.DisplayMember = "AreaName";

            this.cmb_city_code.ValueMember = "AraeCode";

        }



        /// <summary>

        /// 城市变化更换区域

        /// </summary>

        private void cmb_city_code_SelectedIndexChanged(object sender, EventArgs e)

        {

            // Replaces the district list with the areas under the selected city's code, bound the
            // same way as the city list.
            this.cmb_district_code.DataSource = ((AlipayHelper)HelperFactory.CreateAlipayInstance()).GetAreas((this.cmb_city_code.SelectedItem as AreaInfo).AraeCode);

            this.cmb_district_code.DisplayMember = "AreaName";

            this.cmb_district_code.ValueMember = "AraeCode";

        }



        /// <summary>

        /// 一级类目变化更换二级类目

        /// </summary>

        private void cmb_category1_SelectedIndexChanged(object sender, EventArgs e)

        {

            // Asks the helper for level-2 categories under the selected level-1 item's string
            // form. No DisplayMember is set, so the items show through ToString, and the level-2
            // handler passes that same string on.
            this.cmb_category2.DataSource = ((AlipayHelper)HelperFactory.CreateAlipayInstance()).GetBranchItemType(2, this.cmb_category1.SelectedItem.ToString());

        }



        /// <summary>

        /// 二级类目变化更换三级类目

        /// </summary>

        private void cmb_category2_SelectedIndexChanged(object sender, EventArgs e)

        {

            // Level-3 items are AlipayBranchItemTypeInfo objects. They display ThirdPartyTypeName,
            // and the create handler reads ThirdPartyTypeCode from the selected item as the shop's
            // ThirdPartyType.
            this.cmb_category3.DataSource = ((AlipayHelper)HelperFactory.CreateAlipayInstance()).GetBranchItemType(3, this.cmb_category2.SelectedItem.ToString());

            this.cmb_category3.DisplayMember = "ThirdPartyTypeName";

            this.cmb_category3.ValueMember = "ThirdPartyTypeCode";

        }



        /// <summary>

        /// 类目切换提醒

        /// </summary>

        private void cmb_category3_SelectedIndexChanged(object sender, EventArgs e)

        {

            // The label is reset to the selected category's name on every change, so a reminder
            // from an earlier selection does not remain.
            this.lab_message.Text = "提醒-" + (this.cmb_category3.SelectedItem as AlipayBranchItemTypeInfo).ThirdPartyTypeName;

            if ((this.cmb_category3.SelectedItem as AlipayBranchItemTypeInfo).ThirdPartyTypeName != "")

            {

                // The extra licence reminder is appended when the name is non-empty and differs
                // from the fixed string compared here; otherwise only the category name is shown.
                if (((this.cmb_category3.SelectedItem as AlipayBranchItemTypeInfo).ThirdPartyTypeName != "0190680500"))

                {

                    this.lab_message.Text = this.lab_message.Text + "提醒-药品流通许可，食品流通许可，相关信息填写免办特例部分";

                }

            }

        }

    }

}
