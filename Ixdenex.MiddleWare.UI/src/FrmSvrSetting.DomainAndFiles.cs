/*
 * Event handlers for a server-settings form that write hosts records from five domain and IP
 * text-box pairs, ping those domains, clear the Config folder around a service restart, and check
 * and save branch coordinates. The hosts handler gathers every pair before writing anything, so
 * one bad pair leaves the hosts records untouched. The delete handler brackets its file removal
 * with the StopService and StartService calls, then hides and closes the form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Service;
using Tiger.Utility;
using Tiger.Utility.DbAccess;

namespace Ixdenex.MiddleWare.UI
{
    public partial class FrmSvrSetting : FrmNewBase
    {
		/// <summary>
		/// If an IP box holds exactly this text, the enter handler tells the user to set access
		/// permission on the hosts file and returns before any record is written.
		/// </summary>
		private const string InvalidHostAddress = "UNREADABLE_VALUE";

		private void btn_domain_enter_Click(object sender, EventArgs e)
		{
			try
			{
				Dictionary<string, string> domainAddresses = new Dictionary<string, string>();
				List<string> unmappedDomains = new List<string>();

				// This compares the untrimmed text, so the sentinel with spaces around it is not
				// caught here and passes through as an IP.
				if (!string.IsNullOrEmpty(tb_alipay_domain_ip.Text) && tb_alipay_domain_ip.Text == InvalidHostAddress)
				{
					MessageBox.Show("请先设置HOST文件访问权限：右键有权限的文件夹，进行设置");
					return;
				}
				if (string.IsNullOrEmpty(tb_alipay_domain_ip.Text.Trim()))
				{
					unmappedDomains.Add(tb_alipay_domain.Text);
				}
				else
				{
					domainAddresses.Add(tb_alipay_domain.Text, tb_alipay_domain_ip.Text.Trim());
				}

				if (!string.IsNullOrEmpty(tb_wechat_domain_ip.Text) && tb_wechat_domain_ip.Text == InvalidHostAddress)
				{
					MessageBox.Show("请先设置HOST文件访问权限：右键有权限的文件夹，进行设置");
					return;
				}
				if (string.IsNullOrEmpty(tb_wechat_domain_ip.Text.Trim()))
				{
					unmappedDomains.Add(tb_wechat_domain.Text);
				}
				else
				{
					domainAddresses.Add(tb_wechat_domain.Text, tb_wechat_domain_ip.Text.Trim());
				}

				if (!string.IsNullOrEmpty(tb_wechat_domain2_ip.Text) && tb_wechat_domain2_ip.Text == InvalidHostAddress)
				{
					MessageBox.Show("请先设置HOST文件访问权限：右键有权限的文件夹，进行设置");
					return;
				}
				if (string.IsNullOrEmpty(tb_wechat_domain2_ip.Text.Trim()))
				{
					unmappedDomains.Add(tb_wechat_domain2.Text);
				}
				else
				{
					domainAddresses.Add(tb_wechat_domain2.Text, tb_wechat_domain2_ip.Text.Trim());
				}

				if (!string.IsNullOrEmpty(tb_leshua_domain_ip.Text) && tb_leshua_domain_ip.Text == InvalidHostAddress)
				{
					MessageBox.Show("请先设置HOST文件访问权限：右键有权限的文件夹，进行设置");
					return;
				}
				if (string.IsNullOrEmpty(tb_leshua_domain_ip.Text.Trim()))
				{
					unmappedDomains.Add(tb_leshua_domain.Text);
				}
				else
				{
					domainAddresses.Add(tb_leshua_domain.Text, tb_leshua_domain_ip.Text.Trim());
				}

				if (!string.IsNullOrEmpty(tb_leshua_domain2_ip.Text) && tb_leshua_domain2_ip.Text == InvalidHostAddress)
				{
					MessageBox.Show("请先设置HOST文件访问权限：右键有权限的文件夹，进行设置");
					return;
				}
				if (string.IsNullOrEmpty(tb_leshua_domain2_ip.Text.Trim()))
				{
					unmappedDomains.Add(tb_leshua_domain2.Text);
				}
				else
				{
					domainAddresses.Add(tb_leshua_domain2.Text, tb_leshua_domain2_ip.Text.Trim());
				}

				// This is reached only after all five pairs have passed the sentinel check.
				HostsHelper.WriteHostRecords(domainAddresses, unmappedDomains);
				MessageBox.Show("配置成功！");
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Releasing F1 makes ubtn_yunpay visible; any exception is ignored.
		/// </summary>
		private void FrmSvrSetting_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				if (e.KeyData == Keys.F1)
				{
					ubtn_yunpay.Visible = true;
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// One Ping instance pings the five domains in turn, and a label is shown for each one that
		/// fails. Labels are only made visible here, never hidden again, so a failure from an
		/// earlier test stays shown. An unresolvable name makes Send throw, which skips the
		/// remaining domains and shows the exception.
		/// </summary>
		private void btn_domainTest_Click(object sender, EventArgs e)
		{
			try
			{
				Ping ping = new Ping();
				bool result = true;
				if (ping.Send(tb_alipay_domain.Text).Status != IPStatus.Success)
				{
					result = false;
					tb_alipay_domain_msg.Visible = true;
				}
				if (ping.Send(tb_wechat_domain.Text).Status != IPStatus.Success)
				{
					result = false;
					tb_wechat_domain_msg.Visible = true;
				}
				if (ping.Send(tb_wechat_domain2.Text).Status != IPStatus.Success)
				{
					result = false;
					tb_wechat_domain2_msg.Visible = true;
				}
				if (ping.Send(tb_leshua_domain.Text).Status != IPStatus.Success)
				{
					result = false;
					tb_leshua_domain_msg.Visible = true;
				}
				if (ping.Send(tb_leshua_domain2.Text).Status != IPStatus.Success)
				{
					result = false;
					tb_leshua_domain2_msg.Visible = true;
				}
				if (!result)
				{
					MessageBox.Show("域名访问异常,请检查HOST文件对应的IP地址是否已经配置！");
				}
				else
				{
					MessageBox.Show("域名访问正常！");
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}

		private void btn_delete_Click(object sender, EventArgs e)
		{
			// A failure while stopping is ignored so that cleanup still runs.
			if (StopService != null)
			{
				try
				{
					StopService();
				}
				catch
				{
				}
			}
			DeleteFile(Application.StartupPath + "\\Config\\leshua_lepos_log.txt");
			DeleteFile(Application.StartupPath + "\\Config\\yibaTech_wap_log.txt");
			DeleteFile(Application.StartupPath + "\\Config\\wechat_wap_log.txt");
			DeleteFile(Application.StartupPath + "\\Config\\alipay_wap_log.txt");
			DeleteFile(Application.StartupPath + "\\Config\\leshua_wap_log.txt");
			string configFolder = Application.StartupPath + "\\Config\\";
			if (Directory.Exists(configFolder))
			{
				// GetFiles lists only files directly inside Config, so subfolders and their
				// contents remain.
				string[] files = Directory.GetFiles(configFolder);
				for (int i = 0; i < files.Length; i++)
				{
					DeleteFile(files[i]);
				}
			}
			// The form is hidden before the restart, and a failed start is ignored so that Close
			// still runs.
			Hide();
			try
			{
				StartService();
			}
			catch
			{
			}
			Close();
		}

		/// <summary>
		/// A failed delete is reported in a message, and the caller goes on to the next file.
		/// </summary>
		private void DeleteFile(string fileName)
		{
			try
			{
				if (File.Exists(fileName))
				{
					File.Delete(fileName);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void btnSaveCordinates_Click(object sender, EventArgs e)
		{
			// EndEdit commits a cell still being edited into the bound list before it is read.
			dgvCoordinates.EndEdit();
			List<BranchCordinate> coordinates = bsCoordinates.DataSource as List<BranchCordinate>;
			for (int i = 0; i < coordinates.Count; i++)
			{
				BranchCordinate branchCordinate = coordinates[i];
				// Rows with both values empty are skipped. A longitude without a latitude stops
				// the save, and no row is selected. A latitude without a longitude is skipped
				// without being parsed.
				if (string.IsNullOrEmpty(branchCordinate.latitude))
				{
					if (!string.IsNullOrEmpty(branchCordinate.longitude))
					{
						MessageBox.Show("维度格式异常！");
						dgvCoordinates.ClearSelection();
						return;
					}
					continue;
				}
				if (string.IsNullOrEmpty(branchCordinate.longitude))
				{
					continue;
				}
				decimal value;
				// When both values are set, both must parse as decimal with the current culture.
				// For example, "31.2" and "121.5" pass, while "31.2a" stops the save and selects
				// that row.
				if (!decimal.TryParse(branchCordinate.latitude, out value) || !decimal.TryParse(branchCordinate.longitude, out value))
				{
					MessageBox.Show("经度格式异常！");
					dgvCoordinates.ClearSelection();
					dgvCoordinates.Rows[i].Selected = true;
					return;
				}
			}
			string message = null;
			// The save is attempted only once every row has passed. On failure, the message
			// returned through the out parameter is shown with an error icon.
			if (LocationService.SaveCoordinate(GlobalHelper._Global._MiddleWareArgs.ProductType, GlobalHelper._Global.GetDBHelper(), coordinates, out message))
			{
				MessageBox.Show("保存成功！");
			}
			else
			{
				MessageBox.Show(message, "失败", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
			}
		}
	}
}
