/*
 * Lets the user pick image files for a set of slots, checks the account data and the required
 * slots, and uploads the picked files one by one on a worker thread through
 * AlipayHelper._AlipayHelper. Each pick labels its slot and appends its path to files, which the
 * worker walks in pick order. Each upload result is sent back to the UI thread with Invoke and
 * shown as a grid row. ShowMeesage turns the upload and licence buttons off while a run is busy.
 * Unless an upload reports failure, the slots are reset when the run ends and NextAction is
 * raised.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

using Ixdenex.MiddleWare.Models.OpenToolInfo;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    public partial class UUpLoadImage : UserControl
    {
        private delegate void OnLoadDataHandler();
        /// <summary>
        /// Signatures used by the Invoke calls in OnLoadData; the bool passed to ShowMessageHandler
        /// becomes the Enabled state of the upload and licence buttons.
        /// </summary>
        private delegate void ShowMessageHandler(string text, bool end);
        private delegate void AddImageHandler(AlipayBranchImageInfo img);
        /// <summary>
        /// Raised on the UI thread, with null sender and null arguments, from the finally block of
        /// OnLoadData when no upload reported failure.
        /// </summary>
        public EventHandler NextAction;

        /// <summary>
        /// Paths in the order they were picked, duplicates included; OnLoadData reads it and clears
        /// it only when the run ends with no reported failure.
        /// </summary>
        private List<string> files;

        public UUpLoadImage()
        {
            InitializeComponent();
            files = new List<string>();
            BindColumn();
            // This check only warns: the control is still fully built and usable, so
            // btn_onload_Click checks PID and token again before any upload.
            if (AlipayHelper._AlipayHelper._AlipayInfo == null ||
                string.IsNullOrEmpty(AlipayHelper._AlipayHelper._AlipayInfo.AlipayPID) ||
                string.IsNullOrEmpty(AlipayHelper._AlipayHelper._AlipayInfo.Token))
            {
                MessageBox.Show("入驻数据加载失败..");
                return;
            }
        }
        /// <summary>
        /// 绑定图片列标题
        /// </summary>
        private void BindColumn()
        {
            // Rows are built cell by cell in AddImage, not bound through a DataSource, so the
            // order of these three columns must match the order of the cells there.
            DataGridViewTextBoxColumn col;
            col = new DataGridViewTextBoxColumn();
            col.HeaderText = "图片ID";
            col.Width = 250;
            col.DataPropertyName = "ImageID";
            this.dataGridView1.Columns.Add(col);
            col = new DataGridViewTextBoxColumn();
            col.HeaderText = "图片全名";
            col.Width = 200;
            col.DataPropertyName = "ImageName";
            this.dataGridView1.Columns.Add(col);
            col = new DataGridViewTextBoxColumn();
            col.HeaderText = "图片路径";
            col.Width = 300;
            col.DataPropertyName = "ImagePath";
            this.dataGridView1.Columns.Add(col);
            // Images the helper already holds are listed first, and uploads made in this session
            // are added below them.
            foreach (var item in AlipayHelper._AlipayHelper.Images)
            {
                AddImage(item);
            }
        }

        private void btn_onload_Click(object sender, EventArgs e)
        {
            try
            {
                // If _AlipayInfo is null, this access throws NullReferenceException, and the catch
                // below shows it instead of starting a run.
                if (string.IsNullOrEmpty(AlipayHelper._AlipayHelper._AlipayInfo.AlipayPID))
                {
                    MessageBox.Show("支付宝PID为空，无法上传..");
                    return;
                }
                else if (string.IsNullOrEmpty(AlipayHelper._AlipayHelper._AlipayInfo.Token))
                {
                    MessageBox.Show("支付宝授权Token为空，无法上传..");
                    return;
                }
                else if (this.lb_licence.Text == null || string.IsNullOrEmpty(this.lb_licence.Text.Trim()))
                {
                    MessageBox.Show("请选择食品经营许可证..");
                    return;
                }
                else if (this.lb_mainImage.Text == null || string.IsNullOrEmpty(this.lb_mainImage.Text.Trim()))
                {
                    MessageBox.Show("请选择门店门脸照片..");
                    return;
                }
                else if (this.lb_image1.Text == null || string.IsNullOrEmpty(this.lb_image1.Text.Trim()))
                {
                    MessageBox.Show("请选择内景照片..");
                    return;
                }
                else if (this.lb_image2.Text == null || string.IsNullOrEmpty(this.lb_image2.Text.Trim()))
                {
                    MessageBox.Show("请选择内景照片..");
                    return;
                }
                else if (this.lb_image3.Text == null || string.IsNullOrEmpty(this.lb_image3.Text.Trim()))
                {
                    MessageBox.Show("请选择内景照片..");
                    return;
                }
                // The thread is created with default settings, so it is a foreground thread; it is
                // not stored, so nothing here waits for it or stops it.
                Thread thread = new Thread(new ThreadStart(OnLoadData));
                thread.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Must run on the UI thread, so the worker reaches it only through Invoke; false locks the
        /// upload and licence buttons during a run, true unlocks them.
        /// </summary>
        private void ShowMeesage(string text, bool end)
        {
            this.label2.Text = text;
            this.btn_onload.Enabled = end;
            this.btn_licence.Enabled = end;
        }
        /// <summary>
        /// Cells go in ID, name, path order to line up with the columns from BindColumn; changing
        /// only one of the two orders puts values in the wrong column.
        /// </summary>
        private void AddImage(AlipayBranchImageInfo img)
        {
            var row = new DataGridViewRow();
            var cell = new DataGridViewTextBoxCell();
            cell.Value = img.ImageID;
            row.Cells.Add(cell);
            cell = new DataGridViewTextBoxCell();
            cell.Value = img.ImageName;
            row.Cells.Add(cell);
            cell = new DataGridViewTextBoxCell();
            cell.Value = img.ImagePath;
            row.Cells.Add(cell);
            this.dataGridView1.Rows.Add(row);
        }

        /// <summary>
        /// Body of the worker thread. k stays true unless UpLoadImage reports failure, and the
        /// finally block uses k to decide whether to reset the form.
        /// </summary>
        private void OnLoadData()
        {
            AlipayBranchImageInfo image;
            bool k = true;
            try
            {
                // Invoke throws when the control has no window handle, so each call is guarded;
                // once the handle is gone, the thread just ends.
                if (!this.IsHandleCreated)
                    return;
                this.Invoke(new ShowMessageHandler(ShowMeesage), new object[] { "文件正在上传，请稍等..", false });
                string msg = "";
                // Files are uploaded in pick order. Picking licence, front, then licence again
                // gives three uploads, and the first licence path is sent too.
                foreach (var file in files)
                {
                    if (!this.IsHandleCreated)
                        return;
                    this.Invoke(new ShowMessageHandler(ShowMeesage), new object[] { "正在上传" + file + "..", false });
                    // msg goes by ref so the helper can fill it with the failure text shown below;
                    // image is filled only for the success branch.
                    if (AlipayHelper._AlipayHelper.UpLoadImage(file, out image, ref msg))
                    {
                        if (!this.IsHandleCreated)
                            return;
                        this.Invoke(new AddImageHandler(AddImage), new object[] { image });
                    }
                    else
                    {
                        // The first failure skips the remaining files and turns the buttons back
                        // on. Because k is false, the picks and labels are kept.
                        k = false;
                        if (!this.IsHandleCreated)
                            return;
                        this.Invoke(new ShowMessageHandler(ShowMeesage), new object[] { msg, true });
                        return;
                    }
                }
                if (!this.IsHandleCreated)
                    return;
                this.Invoke(new ShowMessageHandler(ShowMeesage), new object[] { "", true });
            }
            catch (Exception ex)
            {
                // This runs on the worker thread, so the message box is not on the UI thread. For
                // exceptions raised before any failure is reported, k is still true, so the
                // finally block still resets the slots and raises NextAction.
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                // Runs after every exit path, early returns included; the handle check keeps
                // Invoke from throwing once the control is gone.
                if (this.IsHandleCreated && k)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        // Clearing files and restoring each label to 请选择 returns the control to
                        // its first state, so the next run starts with no picks.
                        files.Clear();
                        this.lb_licence.Text = "请选择";
                        this.lb_business_certificate.Text = "请选择";
                        this.lb_mainImage.Text = "请选择";
                        this.lb_image1.Text = "请选择";
                        this.lb_image2.Text = "请选择";
                        this.lb_image3.Text = "请选择";
                        this.lb_image4.Text = "请选择";
                        this.lb_image5.Text = "请选择";
                        this.lb_image6.Text = "请选择";
                        this.lb_role.Text = "请选择";
                        MessageBox.Show("图片上传完成..");
                        NextAction?.Invoke(null, null);
                    }));
                }
            }
        }

        #region 图片选择
        /// <summary>
        /// Each slot handler appends to files and never replaces an earlier pick for that slot. All
        /// slots share openFileDialog1, which keeps the last chosen FileName between picks.
        /// </summary>
        private void btn_licence_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.lb_licence.Text = this.openFileDialog1.FileName;
                files.Add(this.openFileDialog1.FileName);
            }
        }

        private void btn_business_certificate_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.lb_business_certificate.Text = this.openFileDialog1.FileName;
                files.Add(this.openFileDialog1.FileName);
            }
        }

        private void btn_mainImage_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.lb_mainImage.Text = this.openFileDialog1.FileName;
                files.Add(this.openFileDialog1.FileName);
            }
        }

        private void btn_image1_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.lb_image1.Text = this.openFileDialog1.FileName;
                files.Add(this.openFileDialog1.FileName);
            }
        }

        private void btn_image2_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.lb_image2.Text = this.openFileDialog1.FileName;
                files.Add(this.openFileDialog1.FileName);
            }
        }

        private void btn_image3_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.lb_image3.Text = this.openFileDialog1.FileName;
                files.Add(this.openFileDialog1.FileName);
            }
        }

        private void btn_image4_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.lb_image4.Text = this.openFileDialog1.FileName;
                files.Add(this.openFileDialog1.FileName);
            }
        }

        private void btn_image5_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.lb_image5.Text = this.openFileDialog1.FileName;
                files.Add(this.openFileDialog1.FileName);
            }
        }

        private void btn_image6_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.lb_image6.Text = this.openFileDialog1.FileName;
                files.Add(this.openFileDialog1.FileName);
            }
        }

        private void btn_role_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.lb_role.Text = this.openFileDialog1.FileName;
                files.Add(this.openFileDialog1.FileName);
            }
        }
        #endregion
    }
}
