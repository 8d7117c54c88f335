/*
 * Keeps one VAT invoice configuration per store in configs, loaded from a stored JSON setting in
 * the constructor and bound to the grid. Clicking a row copies its entry into the edit fields. The
 * add button builds an entry from those fields, copies a newly picked certificate, replaces any
 * entry with the same store code and rebinds the grid; a double-click drops that store's entries.
 * The bind button sends a signed request and, on success, stores the returned data through the add
 * path. Only the save button writes the list back and sets the host form's result to OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using Ixdenex.MiddleWare.Service.BLL.Invoice;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.UI.Action.Invoice
{
    /// <summary>
    /// Settings panel holding one VAT invoice configuration per store; edits stay in memory until
    /// the save button writes the whole list.
    /// </summary>
    public class UBaseSet : UserControl
    {
        /// <summary>
        /// Working list shown in the grid; there is at most one entry per branch_no, because adding
        /// replaces any entry for the same store.
        /// </summary>
        List<Invoice_config_data> configs = new List<Invoice_config_data>();
        /// <summary>
        /// Path of a certificate picked in the file dialog but not yet copied. While it is empty,
        /// the add step takes the path already in the certificate box as it is.
        /// </summary>
        string select_cert_path = "";

        public UBaseSet()
        {
            InitializeComponent();

            // errMsg is shared by both helper calls, but only a failed settings load shows it. A
            // failed store-list call just leaves the store combo unbound.
            string errMsg = "";
            string configJson = "";
            try
            {
                List<ListSource> branches = new List<ListSource>();
                if (BaseHelper._BaseHelper.GetBranchList(ref branches, ref errMsg) == true)
                {
                    // Store entries show their key and give their value as SelectedValue. That
                    // value becomes branch_no on add and is matched against branch_no when a row
                    // is clicked.
                    cmb_branch_type.DataSource = branches;
                    cmb_branch_type.DisplayMember = "key";
                    cmb_branch_type.ValueMember = "value";
                }

                // Display text is in "value" and the code is in "key", the reverse of the branch
                // combo; the designer sets DisplayMember and ValueMember to match.
                cmb_invoice_type.DataSource = new[]
                {
                    new { value = "增值税电子发票", key = "0" }
                };

                configJson = "";
                // A successful load with empty JSON leaves configs as the empty list it started
                // as, so the grid starts blank.
                if (BaseHelper._BaseHelper.GetDatabaseSettingInfo(ref configJson, ref errMsg) == true)
                {
                    if (!string.IsNullOrEmpty(configJson))
                    {
                        // On a parse failure only a message is shown, and the grid keeps no rows.
                        configs = JsonTools.JavaJsonToObject<List<Invoice_config_data>>(configJson);
                        if (configs == null)
                        {
                            MessageBox.Show("请检查设置文件【invoice_config.json】是否存在相应的门店数据！" + configJson);
                        }
                        else
                        {
                            // The grid is bound to the configs instance itself here. Every later
                            // rebind uses a FindAll copy, while configs stays the list that add,
                            // delete and save work on.
                            dg_mchs.DataSource = configs;
                        }
                    }
                }
                else
                {
                    MessageBox.Show(errMsg);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("界面初始化异常：" + ex.ToString());
            }

            // Hooked after the initial binding, so the type code is turned into text on every
            // later repaint.
            dg_mchs.CellFormatting += new DataGridViewCellFormattingEventHandler(Dg_mchs_CellFormatting);
        }


        /// <summary>
        /// 类型显示处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Dg_mchs_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Only code "0" is mapped to text; any other stored code is shown as it is.
            if (dg_mchs.Columns[e.ColumnIndex].Name == "invoice_type")
            {
                // For example, a row whose invoice_type is "0" shows the electronic VAT invoice
                // name, while the bound entry keeps "0".
                if (e.Value.ToString() == "0")
                {
                    e.Value = "增值税电子发票";
                    e.FormattingApplied = true;
                }
            }
        }

        private void btn_enter_Click(object sender, EventArgs e)
        {
            string err;
            try
            {
                // An empty list is never saved, so the last entry cannot be removed through a
                // save.
                if (configs.Count == 0)
                {
                    MessageBox.Show("配置信息为空，请先添加！");
                    return;
                }

                err = "";

                // err is filled by the helper. The whole list is serialized, so deletions reach
                // the stored setting only here.
                if (BaseHelper._BaseHelper.SaveSetting(JsonTools.JavaObjectToJson(configs), ref err) == false)
                {
                    MessageBox.Show(err);
                    return;
                }

                // Setting DialogResult closes the host form once this handler returns, after the
                // message below is dismissed.
                FindForm().DialogResult = DialogResult.OK;

                // After a successful save, err shows whatever text the helper returned.
                MessageBox.Show(err);
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }            
        }

        /// <summary>
        /// Wired to the "..." certificate button. Cancelling the dialog leaves any earlier pick and
        /// the shown path unchanged.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "证书文件|*.pfx";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Kept until it is copied for a store or a grid row is chosen, so it is not copied
                // again for another store.
                select_cert_path = openFileDialog.FileName;
                tb_cert_path.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Also called from the bind handler with null EventArgs; neither argument is read.
        /// </summary>
        private void btn_add_Click(object sender, EventArgs e)
        {
            try
            {
                // Filled only by the certificate copy below.
                string errorMessage = "";
                Invoice_config_data _Invoice_config_data;

                // The invoice ID is the only field checked here; everything else may be saved
                // blank.
                if (string.IsNullOrEmpty(tb_head_no.Text) == true)
                {
                    MessageBox.Show("专票发票识别号不能为空！");
                    return;
                }

                // Both combos are read through SelectedValue.ToString(). If no store is selected,
                // SelectedValue is null and the call throws into the catch below, so nothing is
                // added.
                _Invoice_config_data = new Invoice_config_data
                {
                    invoice_head_no = tb_head_no.Text,
                    invoice_head_name = tb_head_name.Text,
                    invoice_org_code = tb_org_code.Text,

                    invoice_type = cmb_invoice_type.SelectedValue.ToString(),
                    branch_no = cmb_branch_type.SelectedValue.ToString(),
                    appid = tb_appid.Text,

                    extend_url = extend_url.Text
                };

                // With no newly picked file, the path shown (from a clicked row, or empty) is
                // stored without checking that the file exists.
                if (string.IsNullOrEmpty(select_cert_path) == true)
                {
                    /*未选择新证书时，直接使用当前的证书路径与密码*/
                    _Invoice_config_data.cert_file_path = tb_cert_path.Text;
                    _Invoice_config_data.cert_file_pwd = tb_cert_pwd.Text;
                }
                else
                {
                    // A password is required only with a newly picked file. Re-adding with the
                    // shown path keeps whatever is in the password box, even if it is empty.
                    if (string.IsNullOrEmpty(tb_cert_pwd.Text) == true)
                    {
                        MessageBox.Show("数字证书密码不能为空！");
                        return;
                    }

                    string file_name = "";

                    // The file is copied to a name built from the store code under the start path,
                    // so each store has one certificate file and a re-add overwrites it.
                    if (FileHelper.CopyFileToStartPath(select_cert_path, "/cert/" +
                        cmb_branch_type.SelectedValue.ToString() + ".pfx", ref file_name, ref errorMessage) == false)
                    {
                        MessageBox.Show("证书文件拷贝失败：" + errorMessage);
                        return;
                    }

                    // file_name is the path the helper returns for the copy. For store code 001
                    // the target is /cert/001.pfx under the start path, and the returned path is
                    // what gets saved.
                    _Invoice_config_data.cert_file_path = file_name;
                    _Invoice_config_data.cert_file_pwd = tb_cert_pwd.Text;
                    select_cert_path = "";
                }

                /*在添加操作时，首先判断时候已经存在相对应的门店，已存在就需先删除，再执行添加处理*/
                if (configs.Exists(x => x.branch_no == cmb_branch_type.SelectedValue.ToString()) == true)
                {
                    // Removing first keeps branch_no unique; the new entry then goes to the end of
                    // the list.
                    configs.RemoveAll(x => x.branch_no == cmb_branch_type.SelectedValue.ToString());
                }

                configs.Add(_Invoice_config_data);

                // Binding a fresh list forces the grid to refresh; reassigning the same instance
                // would not redraw the rows.
                dg_mchs.DataSource = configs.FindAll(x => !string.IsNullOrEmpty(x.branch_no));
            }
            catch (Exception ex)
            {
                MessageBox.Show("添加模拟器专票配置信息发生异常" + ex.Message);
            }
        }

        private void dg_mchs_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // The row is taken from the first selected cell, not from the event's row index.
            if (dg_mchs.SelectedCells != null && dg_mchs.SelectedCells.Count > 0)
            {
                // Cells[0] is the store column bound to branch_no, which is the key used to find
                // the entry.
                Invoice_config_data _Invoice_config_data = configs.Find(x => x.branch_no == dg_mchs.Rows[dg_mchs.SelectedCells[0].RowIndex].Cells[0].Value.ToString());

                // Drops any picked but uncopied file, so an add straight after this keeps the
                // row's stored certificate path and password.
                select_cert_path = "";
                cmb_branch_type.SelectedValue = _Invoice_config_data.branch_no;
                tb_head_no.Text = _Invoice_config_data.invoice_head_no;
                tb_head_name.Text = _Invoice_config_data.invoice_head_name;
                tb_org_code.Text = _Invoice_config_data.invoice_org_code;
                // Selects the type entry whose key matches the stored code, for example "0".
                cmb_invoice_type.SelectedValue = _Invoice_config_data.invoice_type;
                tb_cert_path.Text = _Invoice_config_data.cert_file_path;
                tb_cert_pwd.Text = _Invoice_config_data.cert_file_pwd;
                tb_appid.Text = _Invoice_config_data.appid;
                extend_url.Text =_Invoice_config_data.extend_url;
            }
        }

        /// <summary>
        /// 快速删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dg_mchs_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (dg_mchs.SelectedCells != null && dg_mchs.SelectedCells.Count > 0)
            {
                // The prompt numbers rows from 1; for example, the third grid row (RowIndex 2) is
                // shown as 3.
                if (MessageBox.Show("你确认要删除集客通机器："+(dg_mchs.SelectedCells[0].RowIndex+1)+" 的增值税专票配置信息吗?", "提示",
                    MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return;
                }

                // Deletion is by store code, so every entry for that store goes, not just the
                // clicked row.
                configs.RemoveAll(x => x.branch_no == dg_mchs.Rows[dg_mchs.SelectedCells[0].RowIndex].Cells[0].Value.ToString());

                // Entries whose branch_no is empty stay in configs and are saved, but the FindAll
                // filter keeps them out of the grid, so they cannot be clicked or deleted.
                dg_mchs.DataSource = configs.FindAll(x => !string.IsNullOrEmpty(x.branch_no));
            }
        }

        /// <summary>
        /// Builds a request whose fields are signed in sorted key order, posts it as JSON, and
        /// reads code, data and msg from the reply.
        /// </summary>
        private void extend_btn_Click(object sender, EventArgs e)
        {
            // Only informs; binding carries on for this type.
            if (cmb_invoice_type.SelectedValue.ToString() == "0")
            {
                MessageBox.Show("当前发票类型为增值税电子发票！");
            }

            string url = "http://gateway5.invoice.example/pos-invoice-center/vatInvoiceMachineBind";

            // The bind request uses the product serial as appid, not the AppID typed in the panel.
            string appid = ProductUtility.GetProductSerialNo(GlobalHelper._Global.GetDBHelper(), GlobalHelper._Global._MiddleWareArgs.Product.ProductType);

            // Time is local time, 14 digits with no separators.
            Dictionary<string, Object> tpm = new Dictionary<string, Object>()
            {
                {"appid", appid},
                {"time", DateTime.Now.ToString("yyyyMMddHHmmss")}
            };

            // invoice_type goes out as a number (for example, "0" becomes 0). authorized_codes is
            // a new GUID on every click, so no two requests sign the same text.
            Dictionary<string, Object> param = new Dictionary<string, Object>()
            {
                {"invoice_type", Convert.ToInt32(cmb_invoice_type.SelectedValue)},
                {"invoice_head_number_id", tb_head_no.Text},
                {"authorized_codes", Guid.NewGuid().ToString()}
            };

            tpm.Add("auth_params", param);
            // The signature key is added empty before signing, so it is part of the signed text as
            // "service_call_sign=" and is filled in afterwards.
            tpm.Add("service_call_sign", "");

            //按键名排序拼接待签名内容
            string p = string.Empty;
            // Keys are sorted, giving appid, auth_params, service_call_sign, time, for example
            // "appid=S&auth_params={...}&service_call_sign=&time=T". Adding a key changes what is
            // signed.
            foreach (string key in tpm.Keys.OrderBy(k => k))
            {
                // "&" goes only between pairs; the first pair gets none, so the text never starts
                // with "&".
                if (!string.IsNullOrEmpty(p))
                {
                    p = p + "&";
                }
                if (key == "auth_params")
                {
                    // The nested parameters are signed as their JSON text; all other values use
                    // ToString. The serializer must produce the same JSON here and in the body
                    // below.
                    p = p + key + "=" + JsonTools.JavaObjectToJson(tpm[key]);
                }
                else
                {
                    p = p + key + "=" + tpm[key];
                }
            }

            // The signature covers exactly the text p, so any value changed in tpm after this,
            // other than the signature itself, would not match it.
            string md2 = TigerOpenRsaSha256Helper.Sign("<RSA_PRIVATE_KEY>", p, null);

            // The key already exists, so the indexer replaces the empty value instead of adding a
            // duplicate.
            tpm["service_call_sign"] = md2;

            // The body is tpm serialized again, now holding the signature, and sent as UTF-8 JSON.
            string result = HttpHelper.JsonPostWebRequest(url, JsonTools.JavaObjectToJson(tpm), Encoding.UTF8, false);

            if (string.IsNullOrEmpty(result))
            {
                MessageBox.Show("绑定授权返回结果为空！");
                return;
            }

            // Parsed as a key-value object; a null result is reported and stops the bind.
            Dictionary<string, Object> response = JsonTools.JavaJsonToObject<Dictionary<string, Object>>(result);
            if (response == null)
            {
                MessageBox.Show("绑定授权返回结果解析失败！");
                return;
            }

            string code = string.Empty;
            string data = string.Empty;
            string msg = string.Empty;

            if (response.ContainsKey("code"))
            {
                // The code is compared as text, so a numeric 200 in the response still matches
                // after ToString.
                code = response["code"].ToString();
            }
            if (response.ContainsKey("data"))
            {
                // A JSON null in data becomes an empty string, which then clears the extension box
                // on success.
                data = response["data"] == null ? "" : response["data"].ToString();
            }
            if (response.ContainsKey("msg"))
            {
                msg = response["msg"] != null ? response["msg"].ToString() : "";
            }

            // A missing code key leaves code empty, so the reply falls to the failure message.
            if (code == "200")
            {
                // Set before calling add, because the add handler reads extend_url.Text into the
                // entry.
                extend_url.Text = data;
                // Reuses the add handler so the returned data is stored on the current store's
                // entry. It is still subject to the add checks, and nothing is written to disk
                // until the save button is used.
                btn_add_Click(this, null);
                MessageBox.Show("绑定授权成功！");
                return;
            }

            // Shows the server's msg when present; otherwise a generic failure text.
            if (string.IsNullOrEmpty(msg))
            {
                msg = "绑定授权失败！";
            }
            MessageBox.Show(msg);
        }

        /// <summary>
        /// components stays null in this class, so only the base dispose does work here.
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
        /// Designer layout. Grid columns bind by DataPropertyName to the entry's fields, with the
        /// store column first, which the row lookups rely on. AllowUserToAddRows is off, so no
        /// blank row appears. The certificate box is read-only, so its path comes only from the
        /// file dialog or a clicked row.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_enter = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.dg_mchs = new System.Windows.Forms.DataGridView();
            this.user_branch = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.head_no = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.head_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.invoice_type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.org_code = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.appid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cert_path = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cert_pwd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.tb_head_no = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tb_head_name = new System.Windows.Forms.TextBox();
            this.cmb_branch_type = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cmb_invoice_type = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tb_org_code = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tb_cert_path = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tb_cert_pwd = new System.Windows.Forms.TextBox();
            this.btn_select_cert = new System.Windows.Forms.Button();
            this.btn_add = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.extend_btn = new System.Windows.Forms.Button();
            this.extend_url = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.tb_appid = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dg_mchs)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_enter
            // 
            this.btn_enter.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_enter.Location = new System.Drawing.Point(344, 573);
            this.btn_enter.Name = "btn_enter";
            this.btn_enter.Size = new System.Drawing.Size(118, 40);
            this.btn_enter.TabIndex = 137;
            this.btn_enter.Text = "保存";
            this.btn_enter.UseVisualStyleBackColor = true;
            this.btn_enter.Click += new System.EventHandler(this.btn_enter_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(870, 291);
            this.groupBox1.TabIndex = 138;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "专票配置列表";
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.dg_mchs);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 17);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(864, 271);
            this.panel1.TabIndex = 0;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Location = new System.Drawing.Point(3, 246);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(365, 12);
            this.label10.TabIndex = 113;
            this.label10.Text = "提示：单击行可编辑配置信息，双击行可删除配置信息";
            // 
            // dg_mchs
            // 
            this.dg_mchs.AllowUserToAddRows = false;
            this.dg_mchs.BackgroundColor = System.Drawing.Color.White;
            this.dg_mchs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dg_mchs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.user_branch,
            this.head_no,
            this.head_name,
            this.invoice_type,
            this.org_code,
            this.appid,
            this.cert_path,
            this.cert_pwd});
            this.dg_mchs.Dock = System.Windows.Forms.DockStyle.Top;
            this.dg_mchs.GridColor = System.Drawing.SystemColors.Control;
            this.dg_mchs.Location = new System.Drawing.Point(0, 0);
            this.dg_mchs.Name = "dg_mchs";
            this.dg_mchs.RowTemplate.Height = 23;
            this.dg_mchs.Size = new System.Drawing.Size(864, 243);
            this.dg_mchs.TabIndex = 112;
            this.dg_mchs.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dg_mchs_CellMouseClick);
            this.dg_mchs.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dg_mchs_CellMouseDoubleClick);
            // 
            // user_branch
            // 
            this.user_branch.DataPropertyName = "branch_no";
            this.user_branch.HeaderText = "门店";
            this.user_branch.Name = "user_branch";
            this.user_branch.ReadOnly = true;
            // 
            // head_no
            // 
            this.head_no.DataPropertyName = "invoice_head_no";
            this.head_no.HeaderText = "发票识别号";
            this.head_no.Name = "head_no";
            this.head_no.ReadOnly = true;
            this.head_no.Width = 150;
            // 
            // head_name
            // 
            this.head_name.DataPropertyName = "invoice_head_name";
            this.head_name.HeaderText = "发票抬头";
            this.head_name.Name = "head_name";
            this.head_name.ReadOnly = true;
            this.head_name.Width = 150;
            // 
            // invoice_type
            // 
            this.invoice_type.DataPropertyName = "invoice_type";
            this.invoice_type.HeaderText = "发票类型";
            this.invoice_type.Name = "invoice_type";
            this.invoice_type.ReadOnly = true;
            // 
            // org_code
            // 
            this.org_code.DataPropertyName = "invoice_org_code";
            this.org_code.HeaderText = "机构代码";
            this.org_code.Name = "org_code";
            this.org_code.ReadOnly = true;
            // 
            // appid
            // 
            this.appid.DataPropertyName = "appid";
            this.appid.HeaderText = "AppID";
            this.appid.Name = "appid";
            this.appid.ReadOnly = true;
            // 
            // cert_path
            // 
            this.cert_path.DataPropertyName = "cert_file_path";
            this.cert_path.HeaderText = "证书路径";
            this.cert_path.Name = "cert_path";
            this.cert_path.ReadOnly = true;
            this.cert_path.Width = 150;
            // 
            // cert_pwd
            // 
            this.cert_pwd.DataPropertyName = "cert_file_pwd";
            this.cert_pwd.HeaderText = "证书密码";
            this.cert_pwd.Name = "cert_pwd";
            this.cert_pwd.ReadOnly = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(77, 150);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 139;
            this.label1.Text = "发票识别号";
            // 
            // tb_head_no
            // 
            this.tb_head_no.Location = new System.Drawing.Point(144, 146);
            this.tb_head_no.Name = "tb_head_no";
            this.tb_head_no.Size = new System.Drawing.Size(251, 21);
            this.tb_head_no.TabIndex = 140;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(49, 117);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 139;
            this.label2.Text = "发票抬头名称：";
            // 
            // tb_head_name
            // 
            this.tb_head_name.Location = new System.Drawing.Point(144, 113);
            this.tb_head_name.Name = "tb_head_name";
            this.tb_head_name.Size = new System.Drawing.Size(251, 21);
            this.tb_head_name.TabIndex = 140;
            // 
            // cmb_branch_type
            // 
            this.cmb_branch_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_branch_type.FormattingEnabled = true;
            this.cmb_branch_type.Location = new System.Drawing.Point(144, 20);
            this.cmb_branch_type.Name = "cmb_branch_type";
            this.cmb_branch_type.Size = new System.Drawing.Size(251, 20);
            this.cmb_branch_type.TabIndex = 143;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(49, 23);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(89, 12);
            this.label11.TabIndex = 142;
            this.label11.Text = "所属门店：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(417, 23);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(89, 12);
            this.label4.TabIndex = 142;
            this.label4.Text = "发票类型：";
            // 
            // cmb_invoice_type
            // 
            this.cmb_invoice_type.DisplayMember = "value";
            this.cmb_invoice_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_invoice_type.FormattingEnabled = true;
            this.cmb_invoice_type.Items.AddRange(new object[] {
            "增值税电子发票"});
            this.cmb_invoice_type.Location = new System.Drawing.Point(512, 20);
            this.cmb_invoice_type.Name = "cmb_invoice_type";
            this.cmb_invoice_type.Size = new System.Drawing.Size(253, 20);
            this.cmb_invoice_type.TabIndex = 143;
            this.cmb_invoice_type.ValueMember = "key";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(49, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(89, 12);
            this.label3.TabIndex = 139;
            this.label3.Text = "机构代码：";
            // 
            // tb_org_code
            // 
            this.tb_org_code.Location = new System.Drawing.Point(144, 51);
            this.tb_org_code.Name = "tb_org_code";
            this.tb_org_code.Size = new System.Drawing.Size(251, 21);
            this.tb_org_code.TabIndex = 140;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(85, 86);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 139;
            this.label5.Text = "证书：";
            // 
            // tb_cert_path
            // 
            this.tb_cert_path.Location = new System.Drawing.Point(144, 83);
            this.tb_cert_path.Name = "tb_cert_path";
            this.tb_cert_path.ReadOnly = true;
            this.tb_cert_path.Size = new System.Drawing.Size(251, 21);
            this.tb_cert_path.TabIndex = 140;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(453, 85);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 139;
            this.label6.Text = "密码：";
            // 
            // tb_cert_pwd
            // 
            this.tb_cert_pwd.Location = new System.Drawing.Point(512, 82);
            this.tb_cert_pwd.Name = "tb_cert_pwd";
            this.tb_cert_pwd.Size = new System.Drawing.Size(253, 21);
            this.tb_cert_pwd.TabIndex = 140;
            // 
            // btn_select_cert
            // 
            this.btn_select_cert.Location = new System.Drawing.Point(355, 82);
            this.btn_select_cert.Name = "btn_select_cert";
            this.btn_select_cert.Size = new System.Drawing.Size(42, 23);
            this.btn_select_cert.TabIndex = 144;
            this.btn_select_cert.Text = "...";
            this.btn_select_cert.UseVisualStyleBackColor = true;
            this.btn_select_cert.Click += new System.EventHandler(this.button1_Click);
            // 
            // btn_add
            // 
            this.btn_add.Location = new System.Drawing.Point(169, 208);
            this.btn_add.Name = "btn_add";
            this.btn_add.Size = new System.Drawing.Size(123, 25);
            this.btn_add.TabIndex = 145;
            this.btn_add.Text = "添加/修改";
            this.btn_add.UseVisualStyleBackColor = true;
            this.btn_add.Click += new System.EventHandler(this.btn_add_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.extend_btn);
            this.groupBox2.Controls.Add(this.extend_url);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.cmb_branch_type);
            this.groupBox2.Controls.Add(this.btn_add);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.btn_select_cert);
            this.groupBox2.Controls.Add(this.tb_head_no);
            this.groupBox2.Controls.Add(this.cmb_invoice_type);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.tb_org_code);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.tb_head_name);
            this.groupBox2.Controls.Add(this.tb_appid);
            this.groupBox2.Controls.Add(this.tb_cert_pwd);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.tb_cert_path);
            this.groupBox2.Location = new System.Drawing.Point(19, 309);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(845, 239);
            this.groupBox2.TabIndex = 146;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "专票配置";
            // 
            // extend_btn
            // 
            this.extend_btn.Location = new System.Drawing.Point(499, 145);
            this.extend_btn.Name = "extend_btn";
            this.extend_btn.Size = new System.Drawing.Size(89, 23);
            this.extend_btn.TabIndex = 149;
            this.extend_btn.Text = "绑定授权";
            this.extend_btn.UseVisualStyleBackColor = true;
            this.extend_btn.Click += new System.EventHandler(this.extend_btn_Click);
            // 
            // extend_url
            // 
            this.extend_url.Location = new System.Drawing.Point(144, 180);
            this.extend_url.Name = "extend_url";
            this.extend_url.Size = new System.Drawing.Size(621, 21);
            this.extend_url.TabIndex = 148;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(85, 184);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 12);
            this.label9.TabIndex = 147;
            this.label9.Text = "扩展：";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.Red;
            this.label8.Location = new System.Drawing.Point(398, 151);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(95, 12);
            this.label8.TabIndex = 146;
            this.label8.Text = "* 必填项";
            // 
            // tb_appid
            // 
            this.tb_appid.Location = new System.Drawing.Point(512, 51);
            this.tb_appid.Name = "tb_appid";
            this.tb_appid.Size = new System.Drawing.Size(253, 21);
            this.tb_appid.TabIndex = 140;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(423, 54);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(83, 12);
            this.label7.TabIndex = 139;
            this.label7.Text = "AppID：";
            // 
            // UBaseSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btn_enter);
            this.Name = "UBaseSet";
            this.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.Size = new System.Drawing.Size(870, 658);
            this.groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dg_mchs)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Never assigned by InitializeComponent, so Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btn_enter;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.DataGridView dg_mchs;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_head_no;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tb_head_name;
        private System.Windows.Forms.ComboBox cmb_branch_type;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cmb_invoice_type;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tb_org_code;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tb_cert_path;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tb_cert_pwd;
        private System.Windows.Forms.Button btn_select_cert;
        private System.Windows.Forms.Button btn_add;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox tb_appid;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.DataGridViewTextBoxColumn user_branch;
        private System.Windows.Forms.DataGridViewTextBoxColumn head_no;
        private System.Windows.Forms.DataGridViewTextBoxColumn head_name;
        private System.Windows.Forms.DataGridViewTextBoxColumn invoice_type;
        private System.Windows.Forms.DataGridViewTextBoxColumn org_code;
        private System.Windows.Forms.DataGridViewTextBoxColumn appid;
        private System.Windows.Forms.DataGridViewTextBoxColumn cert_path;
        private System.Windows.Forms.DataGridViewTextBoxColumn cert_pwd;
        private System.Windows.Forms.Label label9;
        /// <summary>
        /// Holds the data returned by a successful bind; the add step stores it in the entry's
        /// extend_url.
        /// </summary>
        private System.Windows.Forms.TextBox extend_url;
        private System.Windows.Forms.Button extend_btn;
    }
}
