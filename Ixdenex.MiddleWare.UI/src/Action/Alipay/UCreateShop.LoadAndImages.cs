/*
 * Fills a form for creating an Alipay shop and keeps it in step with its dialogs. On load, the
 * branch list fills the store combo and a new thread starts LoadShopState. OnLoadData binds the
 * area and category combos and, when the selected store has a cached branch record in
 * AlipayHelper.AlipayBranchs, copies that record's fields into the controls. The click handlers
 * open the image chooser and map dialogs and write the result back into a text box. GetShopID
 * queries the branch state through the flow id in branchAlipayFlow, then stores and saves the
 * returned status as ShopID or waits and queries again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility;
using AlipayAreaItem = Ixdenex.MiddleWare.UI.Action.Alipay.AreaInfo;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    public partial class UCreateShop : UserControl
    {
        #region
        /// <summary>
        /// Fills the form for the selected store. If no store is selected, SelectedValue is null,
        /// the ToString call throws, and the catch leaves the fields unfilled.
        /// </summary>
        void OnLoadData()
        {
            try
            {
                // DisplayMember and ValueMember are set after binding, so the items show areaName
                // and are selected by areaCode.
                cmb_province_code.BindComboboxItem<AlipayAreaItem>(AlipayHelper.Instance().GetAreas("310000"));
                cmb_province_code.DisplayMember = "areaName";
                cmb_province_code.ValueMember = "areaCode";
                cmb_category1.BindComboboxItem(AlipayHelper.Instance().GetBranchItemType(1, ""));
                // Branch records are keyed by the selected store's value string, and nothing is
                // copied when no cached record matches it.
                if (AlipayHelper.Instance().AlipayBranchs.ContainsKey(cmb_store_id.SelectedValue.ToString()))
                {
                    // Every later line re-reads SelectedValue after this assignment, so each of
                    // them indexes the dictionary by the value the combo holds now.
                    cmb_store_id.SelectedValue = AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].store_id;
                    cmb_province_code.SelectedValue = AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].province_code;
                    cmb_city_code.SelectedValue = AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].city_code;
                    // The item type is looked up by the record's category3. When it is null, all
                    // three category combos keep their current state.
                    AlipayBranchItemTypeInfo itemType = (AlipayBranchItemTypeInfo)AlipayHelper.Instance().GetBranchItemType(AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].category3);
                    if (itemType != null)
                    {
                        // The first two category levels are chosen by display text, while
                        // category3 is chosen by value.
                        cmb_category1.Text = itemType.category1;
                        cmb_category2.Text = itemType.category2;
                        cmb_category3.SelectedValue = AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].category3;
                    }
                    tb_brandName.Text = AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].brandName;
                    tb_logo_image.Text = AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].logo_image;
                    tb_mainBranchName.Text = AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].mainBranchName;
                    cmb_district_code.SelectedValue = AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].district_code;
                    rtb_address.Text = AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].address;
                    // Longitude and latitude are joined as "longitude,latitude", the same
                    // comma-separated form the map dialog receives and returns.
                    tb_longitudeAndlatitude.Text = AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].longitude + "," + AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].latitude;
                    tb_contact_number.Text = AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].contact_number;
                    tb_notify_mobile.Text = AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].notify_mobile;
                    tb_main_image.Text = AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].main_image;
                    rtb_audit_images.Text = AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].audit_images;
                    tb_business_time.Text = AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].business_time;
                    cb_wifi.SetChecked(AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].is_wifi);
                    cb_parking.SetChecked(AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].is_park);
                    tb_value_added.Text = AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].value_added;
                    // avg_price is turned into text with ToString. It is the only field here that
                    // is converted before display.
                    tb_avg_price.Text = AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].avg_price.ToString();
                    tb_licence.Text = AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].licence;
                    tb_licence_code.Text = AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].licence_code;
                    tb_licence_name.Text = AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].licence_name;
                    tb_business_certificate.Text = AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].business_certificate;
                    tb_business_certificate_expires.Text = AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].business_certificate_expires;
                    tb_auth_letter.Text = AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].auth_letter;
                    cb_is_operating_online.SetChecked(AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].is_operating_online);
                    tb_other_authorization.Text = AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].other_authorization;
                    cb_no_smoking.SetChecked(AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].is_no_smoking);
                    cb_box.SetChecked(AlipayHelper.Instance().AlipayBranchs[cmb_store_id.SelectedValue.ToString()].is_mall);
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged under "TigerMiddleWare". Controls assigned before the
                // failure keep their new values, and the later ones stay unfilled.
                Tiger.Utility.LogHelper.WriteErrorLog("TigerMiddleWare", ex.ToString());
            }
        }


        #endregion

        #region 逻辑事件

        /// <summary>
        /// The store combo is bound only when GetBranchList succeeds, and msg is not shown. The
        /// LoadShopState thread starts either way.
        /// </summary>
        private void FrmCreateAlipayShop_Load(object sender, EventArgs e)
        {
            List<ListSource> source = new List<ListSource>();
            string msg = "";
            if (AlipayHelper.Instance().GetBranchList(ref source, ref msg))
            {
                cmb_store_id.BindComboboxItem(source);
                cmb_store_id.DisplayMember = "Text";
                cmb_store_id.ValueMember = "Value";
            }
            // A thread created this way is a foreground thread, so it keeps the process alive
            // until LoadShopState returns.
            new Thread(new ThreadStart(LoadShopState)).Start();
        }
        #endregion
        /// <summary>
        /// 选择审核图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rtb_audit_images_Click(object sender, EventArgs e)
        {
            // The current text is passed into the dialog and replaced only when the dialog returns
            // OK.
            FrmImageChoose frm = new FrmImageChoose(rtb_audit_images.Text, true);
            if (frm.ShowDialog() == DialogResult.OK)
                rtb_audit_images.Text = frm.ImageVal;
        }
        /// <summary>
        /// 上传图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChooseImage_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            // The target box name is "tb" plus the button name without its first three characters.
            // For example, "btn_logo_image" gives "_logo_image" and then "tb_logo_image". Only
            // direct children are searched, so a box inside a nested container is not found.
            var control = this.Controls.Find("tb" + btn.Name.Substring(3, btn.Name.Length - 3), false);
            if (control != null && control.Count() != 0)
            {
                // Unlike the audit-images chooser, this one is opened with false as its second
                // argument.
                FrmImageChoose frm = new FrmImageChoose(control[0].Text, false);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    control[0].Text = frm.ImageVal;
                }
            }
            else
            {
                // Only the missing control name is logged, and the user sees nothing.
                Tiger.Utility.LogHelper.WriteErrorLog("TigerMiddleWare", "未找到控件：tb" + btn.Name.Substring(3, btn.Name.Length - 3));
            }
        }

        private void btn_longitudeAndlatitude_Click(object sender, EventArgs e)
        {
            // An empty box falls back to a fixed default pair in the same comma-separated form.
            // The result is written back only on OK.
            FrmMap frm = new FrmMap(string.IsNullOrEmpty(tb_longitudeAndlatitude.Text) ? "121.439431,31.21151" : tb_longitudeAndlatitude.Text);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                tb_longitudeAndlatitude.Text = frm.Point;
            }
        }

        /// <summary>
        /// Nothing happens when the selected store has no flow entry or when QueryBranchState
        /// returns false. In both cases there is no retry.
        /// </summary>
        private void GetShopID()
        {
            try
            {
                string message = "";
                string status = "";
                if (branchAlipayFlow.Keys.Contains(cmb_store_id.SelectedValue.ToString()))
                {
                    if (AlipayHelper.Instance().QueryBranchState(ref status, branchAlipayFlow[cmb_store_id.SelectedValue.ToString()], ref message))
                    {
                        // When the query returns a status, it is stored as ShopID and saved for
                        // the selected branch; when it is empty, the query is retried after the
                        // wait.
                        if (!string.IsNullOrEmpty(status))
                        {
                            // A non-empty status is kept as ShopID and saved for the selected
                            // store. The message from InsertShopID is not checked.
                            ShopID = status;
                            AlipayHelper.Instance().InsertShopID(ShopID, cmb_store_id.SelectedValue.ToString(), ref message);
                        }
                        else
                        {
                            // Blocks the calling thread for 1,200,000 ms, which is 20 minutes,
                            // before querying again.
                            Thread.Sleep(1200000);
                            // Each retry is a nested call, so every empty status adds one stack
                            // frame until a status arrives.
                            GetShopID();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception anywhere in the chain is logged and ends all further retries.
                Tiger.Utility.LogHelper.WriteErrorLog("TigerMiddleWare", ex.ToString());
            }
        }
    }
}
