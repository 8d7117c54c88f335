/*
 * A WinForms user control that lists, uploads and deletes packages through the service object
 * GlobalHelper._Global. On load it fills the grid with the packages the service returns, and fills
 * the type combo from the PackageType enum. Choosing a file reads its bytes into fileContent and,
 * for the three update types, takes a numeric version from the file name. Confirming builds a
 * PackageInfo with a fresh guid, sends it with those bytes, and adds a grid row when the service
 * accepts it. Each row keeps its guid in Tag, which the delete button sends as the key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.UI
{
    /// <summary>
    /// State shared between handlers lives in fileType, fileContent and the text boxes, not in a
    /// package list. The grid rows are the only client-side record of packages.
    /// </summary>
    public class UPackageController : UserControl
    {
        /// <summary>
        /// fileType holds the chosen file's extension with its dot, such as ".zip", and is empty
        /// until a file is picked.
        /// </summary>
        private string fileType;
        /// <summary>
        /// Set only in btn_find_file_Click after a file passes its checks. btn_enter_Click sends
        /// the whole array and uses its Length as PackageLength. It is null until the first file is
        /// read.
        /// </summary>
        private byte[] fileContent;
        /// <summary>
        /// Dispose releases this container only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// DropDownList style, set in InitializeComponent, means Text is always the display name of
        /// a bound item. Both handlers parse that name back to the enum.
        /// </summary>
        private System.Windows.Forms.ComboBox cmb_package_type;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Filled from the file name for the three update types. For other types it is whatever the
        /// user typed. It is sent unchanged as VersionNo.
        /// </summary>
        private System.Windows.Forms.TextBox tb_versionNo;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Holds only the file name without its directory. An empty value is the one check
        /// btn_enter_Click makes before upload.
        /// </summary>
        private System.Windows.Forms.TextBox tb_package_path;
        private System.Windows.Forms.Button btn_find_file;
        private System.Windows.Forms.Button btn_enter;
        private System.Windows.Forms.DataGridView dg_object;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DateTimePicker dt_start_time;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.DateTimePicker dt_end_time;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// The AddRange order in InitializeComponent fixes the cell order that BindDataGrid must
        /// follow. OptionDelete's Name is also matched as a string in the click handler.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn PackageType;
        private System.Windows.Forms.DataGridViewTextBoxColumn FileName;
        private System.Windows.Forms.DataGridViewTextBoxColumn FileSuffix;
        private System.Windows.Forms.DataGridViewTextBoxColumn VersionNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn StartTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValidTime;
        private System.Windows.Forms.DataGridViewButtonColumn OptionDelete;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;

        public UPackageController()
        {
           
            // This creates every child control and wires the Load, click and selection handlers,
            // so it must run before any field below is used.
            InitializeComponent();
            fileType = "";
        }

        /// <summary>
        /// Each enum value is cast to int, so the enum passed in must have an int-compatible
        /// underlying type. Value holds the number as a string and Name holds the member name.
        /// </summary>
        public static IList ListTypeForEnum(Type type)
        {
            // An ArrayList of ListSource objects works as a combo DataSource. DisplayMember "Name"
            // and ValueMember "Value" pick its two properties. If Update had the value 3, its
            // entry would be Name "Update" and Value "3".
            ArrayList arrayList = new ArrayList();
           
            // Enum.GetValues returns values sorted by their numeric value, so the combo lists
            // types in that order, not in declaration order.
            foreach (int e in Enum.GetValues(type))
            {
                ListSource entity = new ListSource();
                entity.Name = Enum.GetName(type, e);
                entity.Value = e.ToString();
                arrayList.Add(entity);               
            }
            return arrayList;
        }

        /// <summary>
        /// Runs once when the control is first shown.
        /// </summary>
        private void UPackageController_Load(object sender, EventArgs e)
        {
            // This skips the service call and dialogs when the control is hosted in the designer.
            if (this.DesignMode) return;

            try
            {
                // The service fills this list through the ref argument.
                List<Models.PackageInfo> packages = new List<Models.PackageInfo>();

                // The result exposes State and Msg. The arguments -1 and "" are passed as they
                // stand.
                var strres = GlobalHelper._Global.GetPackageList(-1,"", ref packages);
                // On failure the grid stays empty, but the type list and dates below are still set
                // up.
                if (strres.State)
                {
                    foreach (var entry in packages)
                    {
                        // If BindDataGrid throws, the loop stops and the outer catch runs, so the
                        // end date and the combo setup below are skipped as well.
                        BindDataGrid(entry);
                    }

                }
                else
                {
                    MessageBox.Show(strres.Msg);
                }

                // The end of the validity period defaults to ten years from now.
                dt_end_time.Value = DateTime.Now.AddYears(10);
                // Binding the DataSource selects the first item and raises SelectedIndexChanged,
                // which clears tb_package_path. This is harmless during load.
                cmb_package_type.DataSource = ListTypeForEnum(typeof(Models.PackageType));
                cmb_package_type.DisplayMember = "Name";
                cmb_package_type.ValueMember = "Value";

            }
            catch(Exception ex)
            {
                // ToString includes the stack trace, unlike btn_enter_Click, which shows only
                // Message.
                MessageBox.Show(ex.ToString());
            }
        }

        private void btn_find_file_Click(object sender, EventArgs e)
        {
            // The dialog sets no initial directory and its result is checked against OK only, so
            // Cancel does nothing.
            OpenFileDialog fileDialog = new OpenFileDialog();
            // The placeholder entry or a non-update package type allows installer files. An
            // update package type limits the dialog to zip files.
            if (cmb_package_type.Text.Contains("-请选择-")
                || (cmb_package_type.Text != Models.PackageType.Update.ToString()
                    && cmb_package_type.Text != Models.PackageType.PluginUpdate.ToString()
                    && cmb_package_type.Text != Models.PackageType.ServiceUpdate.ToString()))
            {
                fileDialog.Filter = "安装文件|*.exe|更新文件|*.zip|所有文件|*.*";
            }
            else
            {
                fileDialog.Filter = "更新文件|*.zip";
            }
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                // Extension keeps its leading dot and Name has no directory. The checks compare
                // Extension with ".zip" by exact case, so "update_5032.ZIP" is rejected.
                var fi = new FileInfo(fileDialog.FileName);
                var version = "";
                // Parsing the combo's display text only works because DisplayMember is the enum
                // member name set in ListTypeForEnum. Renaming an enum member or changing
                // DisplayMember breaks this.
                var packageType = (Models.PackageType)
                       Enum.Parse(typeof(Models.PackageType), cmb_package_type.Text);

                // The three update branches share one pattern: an extension check, prefix removal,
                // an int parse, then the version is copied into tb_versionNo. Returning early
                // skips reading the file.
                if (packageType == Models.PackageType.Update)
                {
                    if (fi.Extension != ".zip")
                    {
                        MessageBox.Show("更新包必须是zip格式");
                        return;
                    }
                    // The version is the file name minus the "update_" prefix, ".zip" and any
                    // spaces, so "update_5032.zip" gives "5032". It must parse as an int, so a
                    // dotted name like "update_5.0.3.2.zip" is rejected here.
                    version = fi.Name.Replace("update_", "").Replace(".zip", "").Replace(" ", "");
                    // Replace removes every occurrence, so "update_update_12.zip" gives "12". A
                    // name like "update_5032 (1).zip" gives "5032(1)" and fails. So does a number
                    // too large for int, such as "99999999999".
                    if (!int.TryParse(version, out int minus))
                    {
                        MessageBox.Show("No支持5.0.3.2格式,正确5032;或5.2.331.3等支持的版本号");
                        return ;
                    }
                    else
                    {
                        // The version box stays editable, so the user can still change this value
                        // before confirming.
                        tb_versionNo.Text = version;

                    }
                }
                else if (packageType == Models.PackageType.PluginUpdate)
                {
                    if (fi.Extension != ".zip")
                    {
                        MessageBox.Show("更新包必须是zip格式");
                        return;
                    }
                    // This is the same derivation with the "plugin_" prefix, so "plugin_5032.zip"
                    // gives "5032".
                    version = fi.Name.Replace("plugin_", "").Replace(".zip", "").Replace(" ", "");
                    if (!int.TryParse(version, out int minus))
                    {
                        MessageBox.Show("No支持5.0.3.2格式,正确5032;或5.2.331.3等支持的版本号");
                        return;
                    }
                    else
                    {
                        tb_versionNo.Text = version;
                    }
                }
                else if (packageType == Models.PackageType.ServiceUpdate)
                {
                    if (fi.Extension != ".zip")
                    {
                        MessageBox.Show("更新包必须是zip格式");
                        return;
                    }
                    // This is the same derivation with the "service_" prefix, so
                    // "service_5032.zip" gives "5032".
                    version = fi.Name.Replace("service_", "").Replace(".zip", "").Replace(" ", "");
                    if (!int.TryParse(version, out int minus))
                    {
                        MessageBox.Show("No支持5.0.3.2格式,正确5032;或5.2.331.3等支持的版本号");
                        return;
                    }
                    else
                    {
                        tb_versionNo.Text = version;
                    }
                }
                // The file is read only after the checks above pass, so a rejected file leaves the
                // previous fileContent and fileType in place. Other package types get no version
                // from the file name.
                fileContent = System.IO.File.ReadAllBytes(fi.FullName);
                // Sent as FileType and shown in the FileSuffix column, for example ".exe" or
                // ".zip".
                fileType = fi.Extension;
                // Only after this assignment does btn_enter_Click accept the upload.
                tb_package_path.Text = fi.Name;
            }
        }

        /// <summary>
        /// Any exception here, including one from Enum.Parse or from BindDataGrid, is reported only
        /// by its Message.
        /// </summary>
        private void btn_enter_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the file name box is checked. Changing the package type clears it, which
                // forces a new file choice before upload.
                if (tb_package_path.Text == "")
                {
                    MessageBox.Show("请选择安装包");
                    return;
                }

                // The guid is formatted as "N", which gives 32 hex digits with no hyphens. Both
                // dates keep only year, month and day as eight digits, dropping the time of day.
                var package = new PackageInfo();
                package.packageGuid = Guid.NewGuid().ToString("N");
                package.StartTime = dt_start_time.Value.ToString("yyyyMMdd");
                package.EndTime = dt_end_time.Value.ToString("yyyyMMdd");
                package.FileName = tb_package_path.Text;
                package.FileType = fileType;

                package.PackType =
           (Models.PackageType)Enum.Parse(typeof(Models.PackageType), cmb_package_type.Text);

                package.VersionNo = tb_versionNo.Text;
                package.PackageLength = fileContent.Length;


                // The metadata and the file bytes go in one call. The service decides State and
                // Msg.
                var resmessage = GlobalHelper._Global.AddPackageInfo(package, fileContent);
                if (resmessage.State)
                {
                    // The row is added only when the service accepts the package. The service
                    // message is shown either way.
                    BindDataGrid(package);
                }
                MessageBox.Show(resmessage.Msg);

            }
            catch (Exception ex)
            {
                       // Nothing is added to the grid when an exception reaches here.
                       MessageBox.Show(ex.Message);
            }

        }
        /// <summary>
        /// Builds one row by hand for a package, both for the list loaded at start and for each
        /// newly added package. The grid is not data-bound.
        /// </summary>
        private void BindDataGrid(PackageInfo package)
        {
            try
            {
                // A bare row has no cells, so each cell below is created and appended in column
                // order.
                DataGridViewRow row = new DataGridViewRow();
                // The Tag carries the package guid. The delete handler sends it as the key, so
                // every row must have one.
                row.Tag = package.packageGuid;

                DataGridViewTextBoxCell textCell = new DataGridViewTextBoxCell();
                textCell.Value = package.PackType.ToString();
                // Cells are added in grid column order. PackageType, FileName, FileSuffix,
                // VersionNo, StartTime, ValidTime, then the delete button must stay aligned with
                // the columns.
                row.Cells.Add(textCell);

                textCell = new DataGridViewTextBoxCell();
                // Calling ToString on a null FileName, FileType or VersionNo throws
                // NullReferenceException, which reaches the caller's catch.
                textCell.Value = package.FileName.ToString();
                row.Cells.Add(textCell);

                textCell = new DataGridViewTextBoxCell();
                textCell.Value = package.FileType.ToString();
                row.Cells.Add(textCell);

                textCell = new DataGridViewTextBoxCell();
                textCell.Value = package.VersionNo.ToString();
                row.Cells.Add(textCell);

                textCell = new DataGridViewTextBoxCell();
                // Stored times may end in six zeros for the time part. Removing "000000" shows the
                // eight-digit date, so "yyyyMMdd000000" becomes "yyyyMMdd".
                textCell.Value = package.StartTime.ToString().Replace("000000", "");
                row.Cells.Add(textCell);

                textCell = new DataGridViewTextBoxCell();
                // The end date gets the same trimming as the start date.
                textCell.Value = package.EndTime.ToString().Replace("000000", "");
                row.Cells.Add(textCell);

                DataGridViewButtonCell buttonCell = new DataGridViewButtonCell();
                // Button columns do not use their header or Text for cells by default, so each
                // cell needs this value to show a caption.
                buttonCell.Value =  "删除";
                row.Cells.Add(buttonCell);

                // AllowUserToAddRows is false, so there is no trailing new-row line and the row
                // indexes map straight to packages.
                this.dg_object.Rows.Add(row);

            }
            catch(Exception ex)
            {
                // Rethrowing with "throw ex" resets the stack trace. Callers report the exception
                // in their own handlers.
                throw ex;
            }
           
        }

        /// <summary>
        /// CellContentClick fires for clicks on a cell's content, which for a button cell means the
        /// button itself.
        /// </summary>
        private void dg_object_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

            // Holds the package guid read from the clicked row's Tag.
            string key = "";
            // A null event argument is ignored before any index is read.
            if (e == null)
                return;
            // The click counts only in the delete button column, matched by column name. A
            // RowIndex below zero is the header row.
            if (e.ColumnIndex > -1 && this.dg_object.Columns[e.ColumnIndex].Name.ToString() == "OptionDelete")
            {
                if (e.RowIndex >= 0)
                {
                    // Rows added by BindDataGrid always have a Tag, though a null packageGuid
                    // would make this ToString throw.
                    key = dg_object.Rows[e.RowIndex].Tag.ToString();
                    // The guid is the only key sent to the service for deletion.
                    var result = GlobalHelper._Global.DelPackageInfo(key);
                    // The row is removed only after the service reports the delete succeeded, so
                    // the grid does not drop packages that still exist.
                    if(result.State)
                        this.dg_object.Rows.RemoveAt(e.RowIndex);
                    // The service message is shown whether or not the row was removed.
                    MessageBox.Show(result.Msg);
                }
            }
        }

        /// <summary>
        /// Also fires when Load binds the DataSource.
        /// </summary>
        private void cmb_package_type_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the path box is cleared. fileContent, fileType and tb_versionNo keep the last
            // file's values until a new file is read.
            tb_package_path.Text = "";
        }

        /// <summary>
        /// Disposes the components container, then the base class disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates, places and wires every child control, including the Load handler.
        /// BeginInit/EndInit on the grid and SuspendLayout/ResumeLayout batch the property changes.
        /// The combo is DropDownList, so free text cannot be typed into it. Every grid column is
        /// read-only and AllowUserToAddRows is false, so rows change only through BindDataGrid and
        /// the delete handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmb_package_type = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tb_versionNo = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tb_package_path = new System.Windows.Forms.TextBox();
            this.btn_find_file = new System.Windows.Forms.Button();
            this.btn_enter = new System.Windows.Forms.Button();
            this.dg_object = new System.Windows.Forms.DataGridView();
            this.PackageType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FileSuffix = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VersionNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StartTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValidTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OptionDelete = new System.Windows.Forms.DataGridViewButtonColumn();
            this.label4 = new System.Windows.Forms.Label();
            this.dt_start_time = new System.Windows.Forms.DateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.dt_end_time = new System.Windows.Forms.DateTimePicker();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dg_object)).BeginInit();
            this.SuspendLayout();

            this.cmb_package_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_package_type.FormattingEnabled = true;
            this.cmb_package_type.Location = new System.Drawing.Point(156, 246);
            this.cmb_package_type.Name = "cmb_package_type";
            this.cmb_package_type.Size = new System.Drawing.Size(231, 20);
            this.cmb_package_type.TabIndex = 0;
            this.cmb_package_type.SelectedIndexChanged += new System.EventHandler(this.cmb_package_type_SelectedIndexChanged);

            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(49, 249);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "安装包类型：";

            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(73, 345);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "版本号：";

            this.tb_versionNo.Location = new System.Drawing.Point(156, 342);
            this.tb_versionNo.Name = "tb_versionNo";
            this.tb_versionNo.Size = new System.Drawing.Size(231, 21);
            this.tb_versionNo.TabIndex = 1;

            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(85, 295);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "安装包：";

            this.tb_package_path.Location = new System.Drawing.Point(156, 291);
            this.tb_package_path.Name = "tb_package_path";
            this.tb_package_path.Size = new System.Drawing.Size(197, 21);
            this.tb_package_path.TabIndex = 2;

            this.btn_find_file.Location = new System.Drawing.Point(353, 290);
            this.btn_find_file.Name = "btn_find_file";
            this.btn_find_file.Size = new System.Drawing.Size(34, 23);
            this.btn_find_file.TabIndex = 3;
            this.btn_find_file.Text = "...";
            this.btn_find_file.UseVisualStyleBackColor = true;
            this.btn_find_file.Click += new System.EventHandler(this.btn_find_file_Click);

            this.btn_enter.Location = new System.Drawing.Point(156, 445);
            this.btn_enter.Name = "btn_enter";
            this.btn_enter.Size = new System.Drawing.Size(149, 36);
            this.btn_enter.TabIndex = 6;
            this.btn_enter.Text = "确定";
            this.btn_enter.UseVisualStyleBackColor = true;
            this.btn_enter.Click += new System.EventHandler(this.btn_enter_Click);

            this.dg_object.AllowUserToAddRows = false;
            this.dg_object.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dg_object.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dg_object.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PackageType,
            this.FileName,
            this.FileSuffix,
            this.VersionNo,
            this.StartTime,
            this.ValidTime,
            this.OptionDelete});
            this.dg_object.Dock = System.Windows.Forms.DockStyle.Top;
            this.dg_object.Location = new System.Drawing.Point(0, 0);
            this.dg_object.Name = "dg_object";
            this.dg_object.RowTemplate.Height = 23;
            this.dg_object.Size = new System.Drawing.Size(1256, 222);
            this.dg_object.TabIndex = 6;
            this.dg_object.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dg_object_CellContentClick);

            this.PackageType.HeaderText = "安装包类型";
            this.PackageType.Name = "PackageType";
            this.PackageType.ReadOnly = true;
            this.PackageType.Width = 150;

            this.FileName.HeaderText = "文件名";
            this.FileName.Name = "FileName";
            this.FileName.ReadOnly = true;
            this.FileName.Width = 250;

            this.FileSuffix.HeaderText = "文件后缀";
            this.FileSuffix.Name = "FileSuffix";
            this.FileSuffix.ReadOnly = true;

            this.VersionNo.HeaderText = "版本号";
            this.VersionNo.Name = "VersionNo";
            this.VersionNo.ReadOnly = true;

            this.StartTime.HeaderText = "开始时间";
            this.StartTime.Name = "StartTime";
            this.StartTime.ReadOnly = true;

            this.ValidTime.HeaderText = "有效时间";
            this.ValidTime.Name = "ValidTime";
            this.ValidTime.ReadOnly = true;
            this.ValidTime.Width = 150;

            this.OptionDelete.HeaderText = "删除";
            this.OptionDelete.Name = "OptionDelete";
            this.OptionDelete.ReadOnly = true;

            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(61, 398);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(89, 12);
            this.label4.TabIndex = 2;
            this.label4.Text = "有效时间：";

            this.dt_start_time.Location = new System.Drawing.Point(156, 392);
            this.dt_start_time.Name = "dt_start_time";
            this.dt_start_time.Size = new System.Drawing.Size(99, 21);
            this.dt_start_time.TabIndex = 4;

            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(264, 397);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 12);
            this.label5.TabIndex = 2;
            this.label5.Text = "至";

            this.dt_end_time.Location = new System.Drawing.Point(288, 392);
            this.dt_end_time.Name = "dt_end_time";
            this.dt_end_time.Size = new System.Drawing.Size(99, 21);
            this.dt_end_time.TabIndex = 5;

            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(393, 398);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(269, 12);
            this.label6.TabIndex = 2;
            this.label6.Text = "安装包在有效时间内可用";

            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(393, 345);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(341, 12);
            this.label7.TabIndex = 2;
            this.label7.Text = "版本号由文件名生成";

            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(393, 295);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(461, 12);
            this.label8.TabIndex = 2;
            this.label8.Text = "更新包须为zip格式";

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dt_end_time);
            this.Controls.Add(this.dt_start_time);
            this.Controls.Add(this.dg_object);
            this.Controls.Add(this.btn_enter);
            this.Controls.Add(this.btn_find_file);
            this.Controls.Add(this.tb_package_path);
            this.Controls.Add(this.tb_versionNo);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmb_package_type);
            this.Name = "UPackageController";
            this.Size = new System.Drawing.Size(1256, 611);
            this.Load += new System.EventHandler(this.UPackageController_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dg_object)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
