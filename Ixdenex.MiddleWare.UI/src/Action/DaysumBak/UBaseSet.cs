/*
 * Edits the backup and scheduled-restart settings as a user control. On load it asks BakDataHelper
 * for the stored BakDataInfo and copies each field into its control. The save button reads the
 * controls back into a new BakDataInfo and hands it to SaveSetting, so both handlers must cover
 * the same fields. The two folder buttons only fill their path boxes, and nothing is stored until
 * save is clicked.
 */
using System;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using Tiger.Utility;

namespace Ixdenex.MiddleWare.UI.Action.DaysumBak
{
    public partial class UBaseSet : UserControl
    {
        public UBaseSet()
        {
            InitializeComponent();
        }
        private void btn_OpenFunction_Click(object sender, EventArgs e)
        {
            // Every field comes from its control, so the object holds only what the form shows.
            // rb_noreset has no field of its own and is implied when Restart_PC and Restart_Soft
            // are both false.
            BakDataInfo info = new BakDataInfo();
            // The time pickers show only the time, but the full date is kept in the string, so the
            // designer default saves as "2017-04-25 23:00".
            info.Time = dt_time.Value.ToString("yyyy-MM-dd HH:mm");
            info.TimeBak = this.cb_timeBak.Checked;
            info.TimeDaysum = this.cb_timeDaysum.Checked;
            info.BakPath = this.tb_path.Text;
            info.BakZip = this.cb_zip_bak.Checked;
            info.BakZipPath = this.tb_zip_bak_path.Text;
            info.BakZipUserName = this.txtZip_bak_userName.Text;
            info.BakZipPwd = this.txtZip_bak_pwd.Text;
            info.BakNumber = (int)this.num_bakNumber.Value;
            info.CloseSystem = this.cb_closeSystem.Checked;
            info.Restart_PC = this.rb_restartpc.Checked;
            info.Restart_Soft = this.rb_restartsoft.Checked;
            info.Restart_Time = this.dt_restart_time.Value.ToString("yyyy-MM-dd HH:mm");
            info.Restart_Week1 = this.cb_week1.Checked;
            info.Restart_Week2 = this.cb_week2.Checked;
            info.Restart_Week3 = this.cb_week3.Checked;
            info.Restart_Week4 = this.cb_week4.Checked;
            info.Restart_Week5 = this.cb_week5.Checked;
            info.Restart_Week6 = this.cb_week6.Checked;
            info.Restart_Week7 = this.cb_week7.Checked;
            info.Remove_Ruffix = this.cb_remove_suffix.Checked;
            info.Check_File = this.cb_check_file.Checked;
            info.Ruffix_Name = this.tb_suffix_name.Text;

            string msg = "";
            // On failure, msg carries the reason and the form stays open with its DialogResult
            // unchanged.
            if (!BakDataHelper._BakDataHelper.SaveSetting(info, ref msg))
            {
                MessageBox.Show(msg);
                return;
            }

            // The host form's result is set before the message box, so a caller that opened it
            // with ShowDialog sees OK and the form closes once this handler returns.
            this.FindForm().DialogResult = DialogResult.OK;
            MessageBox.Show(msg);
        }
        private void FrmBakDataMainager_Load(object sender, EventArgs e)
        {
            BakDataInfo info;
            string msg = "";

            // When the settings cannot be read, the controls keep their designer defaults and only
            // msg is shown.
            if (BakDataHelper._BakDataHelper.GetDatabaseSettingInfo(out info, ref msg))
            {
                this.cb_timeBak.Checked = info.TimeBak;
                // The status label shows the open state only when timed backup is ticked and a
                // time string is stored.
                this.lb_open_state.Text = !info.TimeBak || string.IsNullOrEmpty(info.Time) ? "关闭状态" : "开启状态";
                // An empty stored time falls back to the designer default of 23:00. A non-empty
                // string that DateTime.Parse cannot read throws FormatException out of this load
                // handler.
                this.dt_time.Value = string.IsNullOrEmpty(info.Time) ? DateTime.Parse("2017-04-25 23:00") : DateTime.Parse(info.Time);
                this.cb_timeDaysum.Checked = info.TimeDaysum;
                this.tb_path.Text = info.BakPath;
                this.cb_zip_bak.Checked = info.BakZip;
                this.tb_zip_bak_path.Text = info.BakZipPath;
                this.txtZip_bak_userName.Text = info.BakZipUserName;
                this.txtZip_bak_pwd.Text = info.BakZipPwd;
                // The control's minimum is 1 and assigning a smaller Value throws, so stored
                // values of 0 or less are raised to 1.
                this.num_bakNumber.Value = info.BakNumber < 1 ? 1 : info.BakNumber;
                this.cb_closeSystem.Checked = info.CloseSystem;
                // Checking one radio button clears the others in groupBox1, so if both flags are
                // true, rb_restartsoft wins because it is set last. If both are false, the
                // designer's checked rb_noreset stays selected.
                this.rb_restartpc.Checked = info.Restart_PC;
                this.rb_restartsoft.Checked = info.Restart_Soft;
                this.dt_restart_time.Value = string.IsNullOrEmpty(info.Restart_Time) ? DateTime.Parse("2017-04-25 23:00") : DateTime.Parse(info.Restart_Time);
                this.cb_week1.Checked = info.Restart_Week1;
                this.cb_week2.Checked = info.Restart_Week2;
                this.cb_week3.Checked = info.Restart_Week3;
                this.cb_week4.Checked = info.Restart_Week4;
                this.cb_week5.Checked = info.Restart_Week5;
                this.cb_week6.Checked = info.Restart_Week6;
                this.cb_week7.Checked = info.Restart_Week7;
                this.cb_remove_suffix.Checked = info.Remove_Ruffix;
                this.cb_check_file.Checked = info.Check_File;
                this.tb_suffix_name.Text = info.Ruffix_Name;
            }
            else
            {
                MessageBox.Show(msg);
            }
        }
        private void btn_selectpath_Click(object sender, EventArgs e)
        {
            // Only a confirmed choice replaces the path and cancelling leaves it as it was.
            // tb_path is read-only, so this dialog is the only way to change it.
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.tb_path.Text = dialog.SelectedPath;
            }
        }
        private void btn_select_zip_bak_path_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.tb_zip_bak_path.Text = dialog.SelectedPath;
            }
        }
    }
}
