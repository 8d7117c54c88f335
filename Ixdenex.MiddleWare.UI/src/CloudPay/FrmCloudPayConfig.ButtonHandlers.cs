/*
 * Handles the cloud pay configuration window's button actions and the setup that decides which
 * transform tab is shown. InitForNotOpened loads the server features, lists missing capabilities,
 * then either shows the existing transform link or runs a version check and binds POS software
 * versions. The activation and cancel handlers call the utility object, reload cloudPayArgs and
 * rerun InitForNotOpened so the tabs follow the new state. The versionCheckSucced flag, set during
 * that initialisation, gates the activation and channel-check handlers. The remaining members copy
 * links, open the config URL, and prepare and log test payments.
 */
using System;
using System.Text;
using System.Threading;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business.CloudPay;
using System.Reflection;
using System.Drawing;
using System.Web;
using System.Windows.Forms;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.UI.CloudPay
{
    public partial class FrmCloudPayConfig
    {
        /// <summary>
        /// Returns false with errMsg set only when features stay null; both the existing-transform
        /// path and the version-check path return true.
        /// </summary>
        private bool InitForNotOpened(out string errMsg)
        {
            // The link box starts disabled and is enabled again only on the TransId path below.
            txtTransLink.Enabled = false;
            errMsg = null;
            this.EnsureFeatures();
            if (this.features == null)
            {
                errMsg = "连不上激活地址。已联网检查，但尝试获取融吧云配置失败。\r\n请核查联网、核查服务器地址或联系开发人员解决";
                return false;
            }

            var builder = new StringBuilder();
            int countError = 0;
            // Each unsupported feature takes the next number from ++countError; if refund and
            // refund query are both unsupported, the lines read "1、不支持退款" and "2、不支持退款查询".
            if (!features.SupportPayQuery)
            {
                builder.AppendLine(string.Format("{0}、不支持支付查询", ++countError));
            }
            if (!features.SupportRefund)
            {
                builder.AppendLine(string.Format("{0}、不支持退款", ++countError));
            }
            if (!features.SupportRefundQuery)
            {
                builder.AppendLine(string.Format("{0}、不支持退款查询", ++countError));
            }
            if (countError > 0)
            {
                // The header goes in at position 0 only when at least one limitation was found,
                // and two blank lines separate the list from the closing sentence that is always
                // appended.
                builder.Insert(0, "当前服务端存在以下功能限制：" + Environment.NewLine).AppendLine().AppendLine();
            }
            builder.AppendLine("其余功能正常");
            lblFeaturesDesc.Text = builder.ToString();

            // A TransId means a transform already exists. This path returns early and skips the
            // version check, so versionCheckSucced keeps its previous value.
            if (!string.IsNullOrEmpty(cloudPayArgs.TransId))
            {
                WriteMessage(lblHasTransResultDesc, true, "");
                tabTransform.SelectTab(tabPageHasTrans);
                lblTransDesc.Text = string.Format("如果需要激活机器，请先复制购买链接，并打开以下链接仔细核对该机器可以使用的渠道是否正确，如不正确请联系TOB人员\r\n[配置名]\r\n[{0}]", cloudPayArgs.configName);
                // TransId is URL-encoded so it can be appended safely to TransformUrl as a query
                // value.
                txtTransLink.Text = string.Format("{0}{1}", utility.TransformUrl, HttpUtility.UrlEncode(cloudPayArgs.TransId));
                txtTransLink.Enabled = true;
                ServerAreasBind();
                return true;
            }

            tabTransform.SelectTab(tabPageNoTrans);

            //版本号检查
            Version version = new Version(((System.Reflection.AssemblyFileVersionAttribute)
                typeof(FrmCloudPayConfig).Assembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false)[0]).Version);
            Version curVersion = null;
            // An apiVersion that Version cannot parse, including null, leaves curVersion null, and
            // the check below then passes by default.
            try
            {
                curVersion = new Version(features.apiVersion);
            }
            catch { }
            this.versionCheckSucced = true;
            if (curVersion != null)
            {
                // The check passes when this assembly's file version is equal to or older than the
                // server's apiVersion.
                this.versionCheckSucced = (version <= curVersion);
            }

            lblNoTransResultDesc.Font = new Font(lblNoTransResultDesc.Font, FontStyle.Bold);
            if (this.versionCheckSucced)
            {
                WriteMessage(lblNoTransResultDesc, true, "");
            }
            else
            {
                // curVersion is non-null here, because a null curVersion always leaves the flag
                // true.
                WriteMessage(lblNoTransResultDesc, false, string.Format("无效的版本，发布版本大于服务器版本\r\n当前版本：{0}，服务器版本：{1}", version, curVersion.ToString()));
            }

            ProductType productType = GlobalHelper._Global._MiddleWareArgs.ProductType;
            var posVersions = utility.GetPosClientSoftwareVersion(productType);
            // With no versions returned, both the group box and the grid are disabled.
            if (posVersions.Count <= 0)
            {
                groupBoxPOSVersion.Enabled = false;
                dgvPOSSoftwareVersions.Enabled = false;
            }
            else
            {
                dgvPOSSoftwareVersions.AutoGenerateColumns = false;
                dgvPOSSoftwareVersions.DataSource = posVersions;
                dgvPOSSoftwareVersions.Enabled = true;
                groupBoxPOSVersion.Enabled = true;
            }

            ServerAreasBind();
            return true;
        }

        //开始激活
        private void btnOpen_Click(object sender, EventArgs e)
        {
            // The area is read before any check; it is an empty string when nothing is selected.
            string area = cbxAreas.SelectedItem == null ? "" : ((ServerAreaInfo)cbxAreas.SelectedItem).area_id;
            // The flag comes from the last InitForNotOpened run; the version is not checked again
            // here.
            if (!versionCheckSucced)
            {
                WriteMessage(lblNoTransResultDesc, false, string.Format("无效的版本，发布版本大于服务器版本\r\n服务器版本：{0}", features?.apiVersion));
                return;
            }
            // A null features object stops the activation here with the same connection message
            // InitForNotOpened uses.
            this.EnsureFeatures();
            if (features == null)
            {
                WriteMessage(lblNoTransResultDesc, false, "连不上激活地址。已联网检查，但尝试获取融吧云配置失败。\r\n请核查联网、核查服务器地址或联系开发人员解决");
                return;
            }
            var dim = utility.TryBuildConfigTransformRequest();
            if (!dim.Succed)
            {
                WriteMessage(lblNoTransResultDesc, false, dim.ErrMsg);
                return;
            }

            var dat = dim.Result;
            dat.AreaId = area;
            var m = utility.StartTransformTrans(dat);
            if (!m.succed)
            {
                WriteMessage(lblNoTransResultDesc, false, m.message);
                return;
            }
            // The server result is saved together with the chosen area and the local time before
            // the form is refreshed.
            utility.SaveTrans(m.result.ToString(), area, DateTime.Now);
            WriteMessage(lblNoTransResultDesc, true, "已请求开启交易，请到后台查看激活进度（激活进度需要更长的时间）");
            // The arguments are reloaded before re-initialising so the tabs reflect the new state,
            // such as a TransId now being present.
            utility.GetCloudPayArgs(cloudPayArgs);

            // Rerunning the initialisation moves the form to the existing-transform tab when a
            // TransId is now present; any failure is shown on the no-transform label.
            if (!InitForNotOpened(out string errMsg))
            {
                WriteMessage(lblNoTransResultDesc, false, errMsg);
            }
        }

        private void btnChangeArea_Click(object sender, EventArgs e)
        {
            // With no selection, an empty area is passed to SaveAreaId.
            string selectArea = cbxAreas2.SelectedItem == null ? "" : ((ServerAreaInfo)cbxAreas2.SelectedItem).area_id;
            // A failed save or request build returns without writing any message.
            if (!utility.SaveAreaId(selectArea))
            {
                return;
            }
            var request = utility.TryBuildSwitchAreaRequest(selectArea);
            if (!request.Succed)
            {
                return;
            }

            // At most three notification calls are made: failures on attempts one and two raise
            // retryCount to 1 and 2 and sleep, and a third failure reaches 3 and returns, so there
            // are two waits of 1.5 s in total.
            int retryCount = 0;
            while (true)
            {
                var ret = utility.NotifyCloudpayAreaSwitch(request.Result);
                if (ret.Succed || ++retryCount >= 3)
                {
                    return;
                }
                // Thread.Sleep runs inside the click handler, so the form does not respond during
                // each wait.
                Thread.Sleep(1500);
            }
        }

        //检查版本
        private void btnCheck_Click(object sender, EventArgs e)
        {
            if (!versionCheckSucced)
            {
                WriteMessage(lblNoTransResultDesc, false, string.Format("无效的版本，发布版本大于服务器版本\r\n服务器版本：{0}", features?.apiVersion));
                return;
            }

            // Channel verification runs only when the list is non-empty; a null or empty list goes
            // straight to the completion message.
            var channelIds = utility.GetUsedChannelIds();
            if (!channelIds.succed)
            {
                WriteMessage(lblNoTransResultDesc, false, channelIds.message);
                return;
            }
            if (channelIds.result != null && channelIds.result.Length != 0)
            {
                var ret = utility.VerifyChannels(channelIds.result);
                if (!ret.Succed)
                {
                    WriteMessage(lblNoTransResultDesc, false, ret.Message);
                    return;
                }
            }
            WriteMessage(lblNoTransResultDesc, false, "检查完成");
        }

        #region faker
        private void btnCopyTransLink_Click(object sender, EventArgs e)
        {
            Clipboard.SetDataObject(txtTransLink.Text);
        }
        private void btnCancelTransform_Click(object sender, EventArgs e)
        {
            // The arguments are reloaded first so the cancel uses the current TransId.
            utility.GetCloudPayArgs(cloudPayArgs);
            var transId = cloudPayArgs.TransId;
            // A failed delete shows its message on the existing-transform label and leaves the
            // form unchanged.
            var r = utility.DeleteTrans(transId);
            if (r.Succed == false)
            {
                WriteMessage(lblHasTransResultDesc, false, r.Message);
                return;
            }
            // The arguments are reloaded again after the delete so InitForNotOpened sees the
            // TransId as it now stands and chooses the tab from it.
            utility.GetCloudPayArgs(cloudPayArgs);

            if (!InitForNotOpened(out string errMsg))
            {
                WriteMessage(lblHasTransResultDesc, false, errMsg);
            }
        }
        #endregion

        #region faker
        private void linkLabelOpenBrowser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // An empty configUrl does nothing; otherwise Process.Start hands the URL to the
            // system's default handler.
            if (!string.IsNullOrEmpty(configUrl))
            {
                System.Diagnostics.Process.Start(configUrl);
            }
        }

        private void btnCopyConfigUrl_Click(object sender, EventArgs e)
        {
            Clipboard.SetDataObject(txtConfigUrl.Text);
        }
        #endregion

        /// <summary>
        /// Prepares the test-payment state: a new sheet number, cleared error labels,
        /// branch_serialno, tenantId and transferUrl.
        /// </summary>
        private void InitTestPay(string serialNo,string g_branchNo)
        {
            // The sheet-number handler is called directly with null arguments; it uses neither of
            // them.
            txtBtnGenNewSheetNo_Click(null, null);
            lblPayError.Text = lblPayQueryError.Text = lblRefundError.Text = lblRefundQueryError.Text = "";

            branch_serialno = serialNo;
            // For branch 666000 the serial number itself becomes tenantId; otherwise it comes from
            // the headquarter serial lookup, and an empty string is used if that lookup fails.
            if (g_branchNo == "666000")
            {
                tenantId = serialNo;
            }
            else
            {
                var r = utility.GetHeadquarterSerial();
                if (!r.Succed)
                {//大概是服务器问题
                    tenantId = "";
                }
                else
                {
                    tenantId = r.Result;
                }
            }

            // user_prefer_appPort is appended straight after the fixed local address with no
            // separator added.
            transferUrl = "http://localhost:12183/" + GlobalHelper._Global._MiddleWareArgs.user_prefer_appPort;
        }
        private void WritePayLog(string log)
        {
            // The timestamp and the log text are written back to back with no space between them.
            txtPayLogs.AppendText(DateTime.Now.ToString("HH:mm:ss"));
            txtPayLogs.AppendText(log);
            txtPayLogs.AppendText(Environment.NewLine);
        }
        private void txtBtnGenNewSheetNo_Click(object sender, EventArgs e)
        {
            // The sheet number is HHmm, then TickCount modulo 1000 and sheetId modulo 1000, each
            // padded to three digits; at 14:05, with TickCount 1234567 and sheetId 42, the result
            // is "1405" + "567" + "042" = "1405567042".
            sheetId++;

            var fir = (Environment.TickCount % 1000).ToString().PadLeft(3, '0');
            var sec = (sheetId % 1000).ToString().PadLeft(3, '0');
            txtSheetNo.Text = $"{DateTime.Now.ToString("HHmm")}{fir}{sec}";
        }
    }
}
