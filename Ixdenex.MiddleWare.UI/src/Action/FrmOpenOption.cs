using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action
{
    /// <summary>
    /// 开启功能: shows a function's tab as a dialog (FunctionBase.OpenFunction). The tab is the strip
    /// of buttons at the top; its buttons show their settings panels in the panel below, which each
    /// tab looks up on its form under a name of its own (FindForm().Controls, see PanelNames). A
    /// settings panel's save sets the dialog's result to OK when the function is opened; closing the
    /// window cancels.
    /// </summary>
    public class FrmOpenOption : Form
    {
        /// <summary>The name under which each tab looks up the panel for its settings panels.</summary>
        private static readonly Dictionary<Type, string> PanelNames = new Dictionary<Type, string>
        {
            { typeof(Alipay.UAlipayTab), "pan_koubei" }, { typeof(AlipayCoupon.AlipayCouponTab), "panel" },
            { typeof(AlipayScanCodeBuy.UScanCodeBuyTab), "panel" }, { typeof(BestPay.UBestPayTab), "pan_Content" },
            { typeof(DouyinCoupon.DouyinCouponTab), "panelContainer" }, { typeof(Ele.UEleTab), "panel2" },
            { typeof(Hiboos.HiboosTab), "panel_detail" }, { typeof(IntegralPay.UIntegralPayTab), "plul_work" },
            { typeof(Invoice.UBaseTab), "panel1" }, { typeof(JingDong.UTab), "panelBody" },
            { typeof(KuaishouCoupon.KuaishouCouponTab), "pn_activity" }, { typeof(LQB.ULQBTab), "UMainForm" },
            { typeof(MaShangFangXin.UMaShangFangXinTab), "TigerPayPanel" }, { typeof(MeiTuan.UMeiTuanTab), "panel1" },
            { typeof(MobileAssistant.UMobileAssistantTab), "DockContainer" }, { typeof(MoblieApp.MoblieAppTab), "panel_body" },
            { typeof(OMC.OMCTab), "PanelParent" }, { typeof(OkPay.OkPayTab), "pContainer" }, { typeof(Prize.UPrizeTab), "pnlRight" },
            { typeof(SupplierQuery.USupplierQueryTab), "pan_form" }, { typeof(TigerPay.UTigerPayTab), "pl_Tab" },
            { typeof(TigerSelfPay.UTigerMobilePayTab), "panRight" }, { typeof(TigerSelfPay.UTigerSelfPayTab), "panel_form" },
            { typeof(UMpay.UUMpayTab), "rightPanel" }, { typeof(Wechat.UWechatTab), "pan_function" },
            { typeof(WechatScanCodeBuy.UScanCodeBuyTab), "panelPersion" }, { typeof(YunPay.UYunPayTab), "dock_content" },
        };

        public FrmOpenOption(Control openTab, string url, string title)
        {
            Panel main = new Panel();
            string name;
            main.Name = PanelNames.TryGetValue(openTab.GetType(), out name) ? name : "Main";
            main.Dock = DockStyle.Fill;
            openTab.Dock = DockStyle.Top;
            this.Controls.Add(main);
            this.Controls.Add(openTab);
            this.Text = title;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(System.Math.Max(openTab.Width, 860), 600);
            // The tab is shared with later openings of the same function, whose form takes it over
            // (Controls.Add moves it); it stays on this form while it closes, since a tab that closes
            // its form from its own click (MeituanConfig, JingDongConfig) still reads FindForm().
        }
    }
}
