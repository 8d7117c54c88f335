/*
 * Lets a user list, upload and delete packages on a server through a grid. On load it fetches the
 * package list, adds one grid row per package, and fills the type combo box from the PackageType
 * enum. Picking a file checks it against the selected type and stores its bytes, extension and
 * parsed version in three fields, and the upload handler builds a PackageInfo from those fields
 * with a new GUID. A click on a row's delete button sends the GUID kept on that row to the server.
 * Changing the type clears the path, so a file must be picked again after any type change before
 * uploading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.UI
{
    public class ObvoZaPackageController : UserControl
    {
        /// <summary>
        /// These three fields are written together, and only after a file passes the checks in
        /// btn_find_file_Click, and btn_enter_Click reads them. A type change clears the path text
        /// but not these fields.
        /// </summary>
        string fileType = "";
        byte[] fileContent = null;
        string versionNo = null;

        private System.ComponentModel.IContainer components = null;
        private ComboBox cmb_package_type;
        private Label label1;
        private Label label3;
        private TextBox tb_package_path;
        private Button btn_find_file;
        private Button btn_enter;
        private DataGridView dg_object;
        private Label label8;
        private DataGridViewCheckBoxColumn checkbox;
        private DataGridViewTextBoxColumn Category;
        private DataGridViewTextBoxColumn Feature;
        private DataGridViewTextBoxColumn FileName;
        private DataGridViewCheckBoxColumn VersionNo;
        private DataGridViewTextBoxColumn PublishTime;
        private DataGridViewTextBoxColumn CreateTime;
        private DataGridViewButtonColumn OptionDelete;
        private Button btn_all;
        private Button btn_save;
        private Button btn_delete;

        public ObvoZaPackageController()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Returns one ListSource per enum value, in the order Enum.GetValues yields them, for use
        /// as a combo box data source with Name shown and Value as the selected value.
        /// </summary>
        public static IList ListTypeForEnum(Type type)
        {
            ArrayList list = new ArrayList();
            // Iterating as int requires an enum backed by int, or the cast throws.
            foreach (int item in Enum.GetValues(type))
            {
                // Value holds the enum's numeric value as a string, and Name holds its identifier.
                ListSource source = new ListSource { Name = Enum.GetName(type, item), Value = item.ToString() };
                list.Add(source);
            }
            return list;
        }
        private void UPackageController_Load(object sender, EventArgs e)
        {
            // Skipping in design mode stops the designer from calling the server.
            if (this.DesignMode) return;
            try
            {
                List<PackageInfo> packages = new List<PackageInfo>();
                // The server fills the list through the ref argument. When State is false the grid
                // stays empty and only the server message is shown.
                W82RetMsg result = GlobalHelper._Global.GetPackageList(-1, "", ref packages);
                if (result.State)
                {
                    // Rows are added one at a time, so the grid keeps whatever order the server
                    // returns.
                    foreach (PackageInfo item in packages) BindDataGrid(item);
                }
                else MessageBox.Show(result.Msg);

                // This binding runs after the server call inside the same try, so an exception
                // from that call leaves the combo box unbound and empty.
                cmb_package_type.DataSource = ListTypeForEnum(typeof(PackageType));
                cmb_package_type.DisplayMember = "Name";
                cmb_package_type.ValueMember = "Value";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        private void btn_find_file_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            // The filter follows the combo box's displayed text: text containing this word offers
            // only archive extensions, and any other type offers the listed file extensions.
            if (cmb_package_type.Text.Contains("网页"))
            {
                fileDialog.Filter = "压缩文件包|*.zip;*.rar;*.7z";
            }
            else
            {
                fileDialog.Filter = "All|*.exe;*.dll;*.config;*.js;*.css;*.cs;*.html;*.safe;*.dt;*d;*.tlg";
            }
            // Cancelling returns before any field changes, so a file accepted earlier stays in
            // effect.
            if (fileDialog.ShowDialog() != DialogResult.OK) return;
            FileInfo fileinfo = new FileInfo(fileDialog.FileName);
            // The combo box displays enum names, so parsing its text gives back the enum value.
            // Text that matches no name makes Enum.Parse throw.
            PackageType packType = (PackageType)Enum.Parse(typeof(PackageType), cmb_package_type.Text);
            // sta stays 0 for any type other than Update, Msi and Patch, so those types get
            // versionNo "0" and no extension check.
            int sta = 0;
            if (packType == PackageType.Update)
            {
                // The extension check is case sensitive, so ".MSI" does not match ".msi".
                if (fileinfo.Extension != ".msi")
                {
                    MessageBox.Show("无效文件包，请选择有效升级包！");
                    return;
                }

                // Once the extension text is removed, the remaining name must parse as an int, so
                // the file name itself is the version number. For example, "105.msi" gives 105,
                // while "v105.msi" is rejected.
                if (!int.TryParse((fileinfo.Name.Replace(".rar", "").Replace(".msi", "").Replace(".zip", "")), out sta))
                {
                    MessageBox.Show("无效文件包，请选择有效升级包！");
                    return;
                }
            }
            else if (packType == PackageType.Msi)
            {
                // Msi and Patch apply the same two checks as Update: a ".msi" extension and a file
                // name that parses as an int.
                if (fileinfo.Extension != ".msi")
                {
                    MessageBox.Show("无效文件包，请选择有效升级包！");
                    return;
                }

                if (!int.TryParse((fileinfo.Name.Replace(".rar", "").Replace(".msi", "").Replace(".zip", "")), out sta))
                {
                    MessageBox.Show("无效文件包，请选择有效升级包！");
                    return;
                }
            }
            else if (packType == PackageType.Patch)
            {
                if (fileinfo.Extension != ".msi")
                {
                    MessageBox.Show("无效文件包，请选择有效升级包！");
                    return;
                }

                if (!int.TryParse((fileinfo.Name.Replace(".rar", "").Replace(".msi", "").Replace(".zip", "")), out sta))
                {
                    MessageBox.Show("无效文件包，请选择有效升级包！");
                    return;
                }
            }
            // The whole file is read into memory when it is picked. The upload later sends this
            // copy, not the file on disk at upload time.
            fileContent = System.IO.File.ReadAllBytes(fileinfo.FullName);
            // The extension keeps its leading dot, for example ".msi".
            fileType = fileinfo.Extension;
            versionNo = sta.ToString();

            // Only the file name is shown, not the full path, and btn_enter_Click sends this text
            // as the package FileName.
            tb_package_path.Text = fileinfo.Name;
        }

        /// <summary>
        /// InitializeComponent attaches this handler to btn_all, btn_save and btn_delete as well as
        /// btn_enter, so a click on any of them runs this upload.
        /// </summary>
        private void btn_enter_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty path means no file has been accepted for the current package type.
                if (tb_package_path.Text == "")
                {
                    MessageBox.Show("请选择文件路径");
                    return;
                }

                // PackType is parsed from the current combo text. This matches the type the file
                // was checked against, because a type change clears the path and stops this method
                // at the check above.
                PackageInfo package = new PackageInfo()
                {
                    packageGuid = Guid.NewGuid().ToString("D"),
                    FileName = tb_package_path.Text,
                    FileType = fileType,
                    PackType = (PackageType)Enum.Parse(typeof(PackageType), cmb_package_type.Text),
                    PackageLength = fileContent.Length,
                    VersionNo = versionNo,
                };
                // The metadata and the bytes read at pick time go to the server in one call.
                W82RetMsg result = GlobalHelper._Global.AddPackageInfo(package, fileContent);
                if (result.State)
                {
                    // A row is added only on success, but the server message is shown in both
                    // cases.
                    BindDataGrid(package);
                }
                MessageBox.Show(result.Msg);

            }
            catch (Exception ex)
            {
                // Only ex.Message is shown here, while the load handler shows the full
                // ex.ToString().
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Cells attach to the grid's columns by position, so the order they are added here decides
        /// which column shows each value.
        /// </summary>
        private void BindDataGrid(PackageInfo package)
        {
            try
            {
                // Rows built here come both from the server list at load and from a successful
                // upload.
                DataGridViewRow dr = new DataGridViewRow();
                // The GUID is kept on the row rather than in a cell so the delete handler can find
                // the package without a visible column.
                dr.Tag = package.packageGuid;

                DataGridViewCheckBoxCell chk_select = new DataGridViewCheckBoxCell();
                dr.Cells.Add(chk_select);

                DataGridViewTextBoxCell txt_GUID1 = new DataGridViewTextBoxCell();
                txt_GUID1.Value = package.PackType.ToString();
                dr.Cells.Add(txt_GUID1);

                DataGridViewTextBoxCell txt_NAME = new DataGridViewTextBoxCell();
                // A null FileName, FileType or VersionNo makes ToString throw, and the catch below
                // passes that exception to the caller's own handler.
                txt_NAME.Value = package.FileName.ToString();
                dr.Cells.Add(txt_NAME);

                DataGridViewTextBoxCell txt_NAME1 = new DataGridViewTextBoxCell();
                txt_NAME1.Value = package.FileType.ToString();
                dr.Cells.Add(txt_NAME1);

                DataGridViewTextBoxCell txt_NAME2 = new DataGridViewTextBoxCell();
                txt_NAME2.Value = package.VersionNo.ToString();
                dr.Cells.Add(txt_NAME2);

                DataGridViewTextBoxCell txt_NAME3 = new DataGridViewTextBoxCell();
                // DateTime.ToString is culture dependent, and a midnight value ends in " 0:00:00".
                // Stripping it shows only the date part, while any other time of day is left in
                // full.
                txt_NAME3.Value = package.StartTime.ToString().Replace(" 0:00:00", "");
                dr.Cells.Add(txt_NAME3);

                DataGridViewTextBoxCell txt_NAME4 = new DataGridViewTextBoxCell();
                txt_NAME4.Value = package.EndTime.ToString().Replace(" 0:00:00", "");
                dr.Cells.Add(txt_NAME4);

                DataGridViewButtonCell txt_NAME5 = new DataGridViewButtonCell();
                txt_NAME5.Value = ("删除");
                dr.Cells.Add(txt_NAME5);

                // The row goes to the end of the grid. Because AllowUserToAddRows is false, there
                // is no blank new-row line for it to be placed before.
                dg_object.Rows.Add(dr);
            }
            catch (Exception ex)
            {
                // Both callers wrap this call in a try, so the exception ends up in their message
                // box.
                throw ex;
            }
        }

        private void dg_object_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // txt_GUID stays null when the click is not on the delete column. Clicks on the
            // checkbox column also arrive here, and nothing happens for them.
            string txt_GUID = null;
            // The name tested here is the Name set on the delete column in InitializeComponent
            // ("optionDelete", lowercase o), not the field name OptionDelete, so the two must stay
            // in sync.
            if (e != null && e.ColumnIndex > -1 && e.RowIndex > -1 && dg_object.Columns[e.ColumnIndex].Name == "optionDelete")
            {
                // The row Tag carries the package GUID set in BindDataGrid, and the server deletes
                // by that GUID, not by any visible cell value.
                txt_GUID = dg_object.Rows[e.RowIndex].Tag.ToString();
                W82RetMsg result = GlobalHelper._Global.DelPackageInfo(txt_GUID);
                if (result.State)
                {
                    // The row is removed only after the server confirms the delete, so a failed
                    // call leaves the grid unchanged.
                    dg_object.Rows.RemoveAt(e.RowIndex);
                }
                // The server message is shown whether the delete succeeded or failed.
                MessageBox.Show(result.Msg);
            } 
        }

        private void cmb_package_type_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The upload button checks only this text box, so clearing it forces a new file pick,
            // and its checks, after the package type changes.
            tb_package_path.Text = "";
        }

        /// <summary>
        /// base.Dispose disposes the child controls in Controls. components only covers non-control
        /// components added to that container.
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
        /// Creates, lays out and wires every control. The grid's columns are added in the order
        /// that BindDataGrid's cells must follow, and the Load handler is attached here, so the
        /// server is only called once the control loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmb_package_type = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tb_package_path = new System.Windows.Forms.TextBox();
            this.btn_find_file = new System.Windows.Forms.Button();
            this.btn_enter = new System.Windows.Forms.Button();
            this.dg_object = new System.Windows.Forms.DataGridView();
            this.label8 = new System.Windows.Forms.Label();
            this.checkbox = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Category = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Feature = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VersionNo = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.PublishTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CreateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OptionDelete = new System.Windows.Forms.DataGridViewButtonColumn();
            this.btn_all = new System.Windows.Forms.Button();
            this.btn_save = new System.Windows.Forms.Button();
            this.btn_delete = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dg_object)).BeginInit();
            this.SuspendLayout();
            // 
            // cmb_package_type
            // 
            this.cmb_package_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_package_type.FormattingEnabled = true;
            this.cmb_package_type.Location = new System.Drawing.Point(156, 241);
            this.cmb_package_type.Name = "cmb_package_type";
            this.cmb_package_type.Size = new System.Drawing.Size(231, 20);
            this.cmb_package_type.TabIndex = 0;
            this.cmb_package_type.SelectedIndexChanged += new System.EventHandler(this.cmb_package_type_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(85, 244);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "补丁类型";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(85, 301);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "文件路径：";
            // 
            // tb_package_path
            // 
            this.tb_package_path.Location = new System.Drawing.Point(156, 297);
            this.tb_package_path.Name = "tb_package_path";
            this.tb_package_path.Size = new System.Drawing.Size(197, 21);
            this.tb_package_path.TabIndex = 2;
            // 
            // btn_find_file
            // 
            this.btn_find_file.Location = new System.Drawing.Point(353, 296);
            this.btn_find_file.Name = "btn_find_file";
            this.btn_find_file.Size = new System.Drawing.Size(34, 23);
            this.btn_find_file.TabIndex = 3;
            this.btn_find_file.Text = "...";
            this.btn_find_file.UseVisualStyleBackColor = true;
            this.btn_find_file.Click += new System.EventHandler(this.btn_find_file_Click);
            // 
            // btn_enter
            // 
            this.btn_enter.Location = new System.Drawing.Point(238, 414);
            this.btn_enter.Name = "btn_enter";
            this.btn_enter.Size = new System.Drawing.Size(149, 36);
            this.btn_enter.TabIndex = 6;
            this.btn_enter.Text = "上传";
            this.btn_enter.UseVisualStyleBackColor = true;
            this.btn_enter.Click += new System.EventHandler(this.btn_enter_Click);
            // 
            // dg_object
            // 
            this.dg_object.AllowUserToAddRows = false;
            this.dg_object.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dg_object.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dg_object.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.checkbox,
            this.Category,
            this.Feature,
            this.FileName,
            this.VersionNo,
            this.PublishTime,
            this.CreateTime,
            this.OptionDelete});
            this.dg_object.Dock = System.Windows.Forms.DockStyle.Top;
            this.dg_object.Location = new System.Drawing.Point(0, 0);
            this.dg_object.Name = "dg_object";
            this.dg_object.RowTemplate.Height = 23;
            this.dg_object.Size = new System.Drawing.Size(1256, 222);
            this.dg_object.TabIndex = 6;
            this.dg_object.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dg_object_CellContentClick);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(393, 301);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(149, 12);
            this.label8.TabIndex = 2;
            this.label8.Text = "（文件名须为版本号）";
            // 
            // checkbox
            // 
            this.checkbox.HeaderText = "选择";
            this.checkbox.Name = "checkbox";
            // 
            // Category
            // 
            this.Category.HeaderText = "补丁类型";
            this.Category.Name = "Category";
            this.Category.ReadOnly = true;
            this.Category.Width = 150;
            // 
            // Feature
            // 
            this.Feature.HeaderText = "功能";
            this.Feature.Name = "Feature";
            this.Feature.ReadOnly = true;
            // 
            // FileName
            // 
            this.FileName.HeaderText = "文件名";
            this.FileName.Name = "FileName";
            this.FileName.ReadOnly = true;
            this.FileName.Width = 250;
            // 
            // VersionNo
            // 
            this.VersionNo.HeaderText = "版本号";
            this.VersionNo.Name = "VersionNo";
            this.VersionNo.ReadOnly = true;
            this.VersionNo.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.VersionNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // PublishTime
            // 
            this.PublishTime.HeaderText = "开始时间";
            this.PublishTime.Name = "PublishTime";
            this.PublishTime.ReadOnly = true;
            // 
            // CreateTime
            // 
            this.CreateTime.HeaderText = "结束时间";
            this.CreateTime.Name = "CreateTime";
            this.CreateTime.ReadOnly = true;
            // 
            // OptionDelete
            // 
            this.OptionDelete.HeaderText = "删除";
            this.OptionDelete.Name = "optionDelete";
            this.OptionDelete.ReadOnly = true;
            // 
            // btn_all
            // 
            this.btn_all.Location = new System.Drawing.Point(395, 414);
            this.btn_all.Name = "btn_all";
            this.btn_all.Size = new System.Drawing.Size(147, 36);
            this.btn_all.TabIndex = 6;
            this.btn_all.Text = "全选";
            this.btn_all.UseVisualStyleBackColor = true;
            this.btn_all.Click += new System.EventHandler(this.btn_enter_Click);
            // 
            // btn_save
            // 
            this.btn_save.Location = new System.Drawing.Point(87, 414);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new System.Drawing.Size(133, 36);
            this.btn_save.TabIndex = 6;
            this.btn_save.Text = "保存";
            this.btn_save.UseVisualStyleBackColor = true;
            this.btn_save.Click += new System.EventHandler(this.btn_enter_Click);
            // 
            // btn_delete
            // 
            this.btn_delete.Location = new System.Drawing.Point(548, 414);
            this.btn_delete.Name = "btn_delete";
            this.btn_delete.Size = new System.Drawing.Size(147, 36);
            this.btn_delete.TabIndex = 6;
            this.btn_delete.Text = "批量删除";
            this.btn_delete.UseVisualStyleBackColor = true;
            this.btn_delete.Click += new System.EventHandler(this.btn_enter_Click);
            // 
            // ObvoZaPackageController
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dg_object);
            this.Controls.Add(this.btn_save);
            this.Controls.Add(this.btn_delete);
            this.Controls.Add(this.btn_all);
            this.Controls.Add(this.btn_enter);
            this.Controls.Add(this.btn_find_file);
            this.Controls.Add(this.tb_package_path);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmb_package_type);
            this.Name = "ObvoZaPackageController";
            this.Size = new System.Drawing.Size(1256, 611);
            this.Load += new System.EventHandler(this.UPackageController_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dg_object)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
