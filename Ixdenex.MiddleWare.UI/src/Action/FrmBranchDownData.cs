/*
 * Dialog that shows, for one OpenToolType, every branch and whether it downloads that function's
 * data, and saves the choices back. The constructor loads the settings through
 * BranchDownDataHelper and fills the grid, the select-all box overwrites every row's flag, and the
 * save handler rebuilds the settings from the grid rows and hands them back to the helper. Both
 * handlers find cells by column position, so they depend on the column order set in
 * InitializeComponent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models.OpenToolInfo;

namespace Ixdenex.MiddleWare.UI.Action
{
    /// <summary>
    /// 选择分店配货
    /// </summary>
    public class FrmBranchDownData : FrmNewBase
    {
        /// <summary>
        /// Filled by the helper in the constructor and read only to fill the grid; the save builds
        /// a new list from the grid instead.
        /// </summary>
        private List<OpenToolBranchDownDataInfo> _Settings;
        /// <summary>
        /// Fixed for the dialog's life; stamped on every saved entry and passed to both helper
        /// calls.
        /// </summary>
        private OpenToolType _Type;

        /// <summary>
        /// The branches and whether each takes the data of the function <paramref name="type"/>.
        /// </summary>
        public FrmBranchDownData(OpenToolType type)
        {
            InitializeComponent();
            _Type = type;
            string msg = "";
            if (!BranchDownDataHelper.GetBranchDownDataSetting(type, out _Settings, ref msg))
            {
                MessageBox.Show(msg);
            }
            // One row a branch; the check box column keeps the designer's "true"/"false" values,
            // which the save reads back through bool.Parse.
            foreach (OpenToolBranchDownDataInfo item in _Settings)
            {
                // The values follow the column order BranchNo, BranchName, Type, IsDown, so
                // indexes 0 and 3 in the handlers refer to the branch number and the flag.
                dg_object.Rows.Add(item.BranchNo, item.BranchName, item.Type, item.IsDown ? "true" : "false");
            }
        }

        #region 成员方法
        void btn_enter_Click(object sender, EventArgs e)
        {
            // One entry per grid row, checked or not, so unchecked branches are saved with IsDown
            // false.
            List<OpenToolBranchDownDataInfo> settings = new List<OpenToolBranchDownDataInfo>();
            foreach (DataGridViewRow item in dg_object.Rows)
            {
                // Only the branch number, type and flag are saved; the branch name shown in the
                // grid is not sent back.
                settings.Add(new OpenToolBranchDownDataInfo()
                {
                    BranchNo = item.Cells[0].Value.ToString().Trim(),
                    Type = _Type,
                    IsDown = bool.Parse(item.Cells[3].Value.ToString())
                });
            }
            string msg = "";
            // On failure the dialog stays open with the user's choices intact, so they can retry.
            if (!BranchDownDataHelper.SetBranchDownDataSetting(_Type,settings,ref msg))
            {
                MessageBox.Show(msg);
                return;
            }
            MessageBox.Show("");
            // Setting OK before Close lets a ShowDialog caller tell a save from a plain close.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Any change fires this, so unchecking the box clears every row, including rows the user
        /// ticked one by one.
        /// </summary>
        void ch_all_CheckedChanged(object sender, EventArgs e)
        {
            foreach (DataGridViewRow item in dg_object.Rows)
            {
                // Writes a bool into the checkbox cells; the save handler reads it back through
                // ToString and bool.Parse, which accepts "True"/"False".
                item.Cells[3].Value = ch_all.Checked;
            }
        }
        #endregion

        #region 自动生成
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmBranchDownData));
            this.dg_object = new System.Windows.Forms.DataGridView();
            this.btn_enter = new System.Windows.Forms.Button();
            this.ch_all = new System.Windows.Forms.CheckBox();
            this.BranchNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BranchName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsDown = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dg_object)).BeginInit();
            this.SuspendLayout();
            // 
            // dg_object
            // 
            this.dg_object.AllowUserToAddRows = false;
            this.dg_object.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dg_object.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dg_object.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dg_object.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.BranchNo,
            this.BranchName,
            this.Type,
            this.IsDown});
            this.dg_object.Dock = System.Windows.Forms.DockStyle.Top;
            this.dg_object.Location = new System.Drawing.Point(1, 28);
            this.dg_object.Name = "dg_object";
            this.dg_object.Size = new System.Drawing.Size(554, 197);
            this.dg_object.TabIndex = 0;
            // 
            // btn_enter
            // 
            this.btn_enter.Location = new System.Drawing.Point(469, 232);
            this.btn_enter.Name = "btn_enter";
            this.btn_enter.Size = new System.Drawing.Size(75, 23);
            this.btn_enter.TabIndex = 1;
            this.btn_enter.Text = "保存";
            this.btn_enter.UseVisualStyleBackColor = true;
            this.btn_enter.Click += new System.EventHandler(this.btn_enter_Click);
            // 
            // ch_all
            // 
            this.ch_all.AutoSize = true;
            this.ch_all.Location = new System.Drawing.Point(404, 236);
            this.ch_all.Name = "ch_all";
            this.ch_all.Size = new System.Drawing.Size(48, 16);
            this.ch_all.TabIndex = 2;
            this.ch_all.Text = "全选";
            this.ch_all.UseVisualStyleBackColor = true;
            this.ch_all.CheckedChanged += new System.EventHandler(this.ch_all_CheckedChanged);
            // 
            // BranchNo
            // 
            this.BranchNo.DataPropertyName = "BranchNo";
            this.BranchNo.HeaderText = "编号";
            this.BranchNo.Name = "BranchNo";
            this.BranchNo.ReadOnly = true;
            this.BranchNo.Width = 80;
            // 
            // BranchName
            // 
            this.BranchName.DataPropertyName = "BranchName";
            this.BranchName.HeaderText = "名称";
            this.BranchName.Name = "BranchName";
            this.BranchName.ReadOnly = true;
            this.BranchName.Width = 160;
            // 
            // Type
            // 
            this.Type.DataPropertyName = "Type";
            this.Type.HeaderText = "";
            this.Type.Name = "Type";
            this.Type.ReadOnly = true;
            // 
            // IsDown
            // 
            this.IsDown.DataPropertyName = "IsDown";
            this.IsDown.FalseValue = "false";
            this.IsDown.HeaderText = "下载资料";
            this.IsDown.Name = "IsDown";
            this.IsDown.TrueValue = "true";
            this.IsDown.Width = 150;
            // 
            // FrmBranchDownData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BtnCloseVisible = true;
            this.BtnHelpVisible = true;
            this.BtnMinVisible = true;
            this.ClientSize = new System.Drawing.Size(556, 261);
            this.Controls.Add(this.dg_object);
            this.Controls.Add(this.btn_enter);
            this.Controls.Add(this.ch_all);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmBranchDownData";
            this.Text = "配货";
            this.TsbVisible = true;
            this.Controls.SetChildIndex(this.ch_all, 0);
            this.Controls.SetChildIndex(this.btn_enter, 0);
            this.Controls.SetChildIndex(this.dg_object, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dg_object)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;

        private DataGridView dg_object;
        private Button btn_enter;
        private DataGridViewTextBoxColumn BranchNo;
        private DataGridViewTextBoxColumn BranchName;
        private CheckBox ch_all;
        private DataGridViewTextBoxColumn Type;
        /// <summary>
        /// Its TrueValue and FalseValue are the strings "true" and "false", which match the values
        /// the constructor writes.
        /// </summary>
        private DataGridViewCheckBoxColumn IsDown;

        #endregion

        #endregion

    }
}
