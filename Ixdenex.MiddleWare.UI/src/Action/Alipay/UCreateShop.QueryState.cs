/*
 * Handles the query-state button for the selected store. It checks that an Alipay app ID and
 * private key are configured, reloads the store-to-flow map and asks the helper for the state of
 * that store's flow. An empty shop ID clears the flow so the store must apply again. A returned ID
 * is saved and inserted, then the flow is cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Tiger.Utility;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    public partial class UCreateShop : UserControl
    {
        private void btn_queryState_Click(object sender, EventArgs e)
        {
            string strError = "";
            if (string.IsNullOrEmpty(AlipayHelper.Instance()._AlipayInfo.AppId))
            {
                MessageDiaLog.ShowMsg("本门店没有配置支付宝支付");
                return;
            }
            if (string.IsNullOrEmpty(AlipayHelper.Instance()._AlipayInfo.PrivateKey))
            {
                MessageDiaLog.ShowMsg("本门店没有配置支付宝秘钥");
                return;
            }
            strError = "";
            // The map is filled through ref and keyed by the store's SelectedValue string, so a
            // store with no entry has never applied.
            AlipayHelper.Instance().GetAlipayFlowID(ref branchAlipayFlow, ref strError);
            if (!branchAlipayFlow.Keys.Contains(cmb_store_id.SelectedValue.ToString()))
            {
                MessageDiaLog.ShowMsg("请先进行本分店申请");
                return;
            }
            //查询分店证书状态
            string shopId = "";
            if (!AlipayHelper.Instance().QueryBranchState(ref shopId, branchAlipayFlow[cmb_store_id.SelectedValue.ToString()], ref strError))
            {
                MessageDiaLog.ShowMsg(strError);
                return;
            }
            // Success with an empty shop ID means no shop exists yet, so the stored flow and its
            // cached entry are both removed.
            if (string.IsNullOrEmpty(shopId))
            {
                //删除数据
                AlipayHelper.Instance().DeleteAlipayFlowID(branchAlipayFlow[cmb_store_id.SelectedValue.ToString()].ToString(), ref strError);
                MessageDiaLog.ShowMsg("门店[" + cmb_store_id.Text.ToString() + "]删除申请端id成功,请重新开通");
                branchAlipayFlow.Remove(cmb_store_id.SelectedValue.ToString());
                return;
            }
            // The flow is dropped only after the shop ID is inserted. If the insert fails, the flow
            // stays stored, so a later query can record the shop ID again.
            ShopID = shopId;
            //开通商户
            if (!AlipayHelper.Instance().InsertShopID(ShopID, cmb_store_id.SelectedValue.ToString(), ref strError))
            {
                MessageDiaLog.ShowMsg(strError);
                return;
            }
            // Clearing the flow here means a second click reports that the store must apply first.
            AlipayHelper.Instance().DeleteAlipayFlowID(branchAlipayFlow[cmb_store_id.SelectedValue.ToString()].ToString(), ref strError);
            branchAlipayFlow.Remove(cmb_store_id.SelectedValue.ToString());
        }

        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on explicit disposal, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
