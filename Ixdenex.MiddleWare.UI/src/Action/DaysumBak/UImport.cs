/*
 * Lets the user pick a caret-separated text file and upserts its rows into the SQL table whose
 * name is the file name up to its first dot. The find button stores the path and table name; the
 * import button checks the name and then runs Import on a new thread. Import reads the table's
 * columns, builds one UPDATE from the header line, and runs each data line with Services_id as the
 * key: it inserts a row with that key if none exists, then updates it. All work runs in one
 * transaction. The UI is updated from that thread through Invoke.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility;

namespace Ixdenex.MiddleWare.UI.Action.DaysumBak
{
    /// <summary>
    /// Import screen: the file name gives the table, the first line lists the columns, and rows are
    /// written in one transaction after the table is copied to a _BAK backup.
    /// </summary>
    public class UImport : UserControl
    {
        /// <summary>
        /// Set by btn_find_file_Click and read by Import when building every SQL statement; checked
        /// for letters, digits and '_' before Import starts.
        /// </summary>
        private String tableName;
        /// <summary>
        /// Full path of the chosen file; Import opens it for reading.
        /// </summary>
        private String filepath;
        private System.ComponentModel.IContainer components = null;
        private Button btn_find_file;
        private TextBox tb_package_path;
        private Label label8;
        private Label label3;
        private Button btn_delete_import;
        private Label label1;
        private RichTextBox richTextBox1;

        public UImport()
        {
            tableName = "";
            filepath = "";
            InitializeComponent();
        }

        /// <summary>
        /// Shows an open dialog limited to .txt files. On OK it sets both the table name and the
        /// path, so they always come from the same file.
        /// </summary>
        private void btn_find_file_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "文本文件|*.txt";
            fileDialog.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                FileInfo fi = new FileInfo(fileDialog.FileName);
                // Takes the text before the first dot, so "Services.txt" gives "Services" and
                // "a.b.txt" gives "a".
                tableName = fi.Name.Split('.')[0];
                tb_package_path.Text = fileDialog.FileName;
                filepath = tb_package_path.Text;
            }
        }

        private void btn_import_Click(object sender, EventArgs e)
        {
        }

        private void Import()
        {
            try
            {
                // Reads the table only for its schema. Columns.Contains checks header names
                // against it, and DataType decides how empty fields are bound.
                DataTable dt = GlobalHelper._Global.GetDBHelper().ExecuteDataSet("SELECT * FROM " + tableName).Tables[0];

                try
                {
                    using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                    {
                        conn.Open();
                        // The backup copy, every row statement and the final drop all share this
                        // transaction, so nothing is kept until Commit runs.
                        IDbTransaction trans = conn.BeginTransaction();
                        // Removes a _BAK table left over from an earlier run, so that the
                        // copy below can reuse the name.
                        GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(trans, "if object_id('"+ tableName+ "_BAK') is not null drop table " + tableName+ "_BAK");
                        // Copies the current table into a fresh _BAK table inside the transaction
                        // before any row is changed.
                        GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(trans, "select * into " + tableName + "_BAK from " + tableName);
                        FileStream fs = new FileStream(filepath, FileMode.Open, FileAccess.Read);
                        Dictionary<int, string> dic = new Dictionary<int, string>();
                        List<SqlParameter> myparams = new List<SqlParameter>();
                        StringBuilder sb = new StringBuilder();
                        StreamReader sr = new StreamReader(fs, Encoding.UTF8);
                        string strLine = "";
                        int row = 0;
                        bool isHeader = true;
                        // Each line is split on '^'. The first line is the header, and every later
                        // line is a data row.
                        while ((strLine = sr.ReadLine()) != null)
                        {
                            row++;
                            String[] arr = strLine.Split('^');
                            if (isHeader)
                            {
                                //构建插入列名集合
                                isHeader = false;
                                int key = 0;
                                this.Invoke(new MethodInvoker(delegate
                                {
                                    richTextBox1.AppendText("");
                                }));
                                // dic maps field position to column name. Stops the whole import
                                // at the first header name the table does not have.
                                foreach (var column in arr)
                                {
                                    if (!dt.Columns.Contains(column))
                                    {
                                        this.Invoke(new MethodInvoker(delegate
                                        {
                                            btn_delete_import.Enabled = true;
                                            richTextBox1.Text = "未匹配到与之对应的列"+column;
                                        }));
                                        return;
                                    }
                                    dic.Add(key, column);
                                    key++;
                                }
                                // Header "Services_id^Name" gives "UPDATE T SET
                                // Services_id=@Services_id,Name=@Name WHERE
                                // Services_id=@Services_id". This statement is reused for every
                                // row.
                                sb.Append("UPDATE " + tableName +" SET " + string.Join(",", Array.ConvertAll(arr, c => c + "=@" + c)) + " WHERE Services_id=@Services_id");
                                continue;

                            }
                            // Parameters are rebuilt for each row, so no value carries over from
                            // the previous line.
                            myparams.Clear();
                            // A row must have exactly as many fields as the header. Otherwise the
                            // import stops at that line.
                            if (arr.Length != dic.Count)
                            {
                                this.Invoke(new MethodInvoker(delegate
                                {
                                    btn_delete_import.Enabled = true;
                                    richTextBox1.AppendText("导入失败,列数不匹配" + strLine);
                                }));
                                return;
                            }
                            for (int i = 0; i < arr.Length; i++)
                            {
                                try
                                {
                                    var value = arr[i];
                                    // An empty field binds "" for string columns and DBNull for
                                    // any other type, so typed columns get NULL.
                                    if (string.IsNullOrEmpty(value))
                                    {
                                        if (dt.Columns[dic[i]].DataType == typeof(System.String))
                                        {
                                            myparams.Add(new SqlParameter("@" + dic[i], ""));
                                        }
                                        else
                                        {
                                            myparams.Add(new SqlParameter("@" + dic[i], System.DBNull.Value));
                                        }
                                        continue;
                                    }
                                    // A non-empty value is passed as a string, and the server
                                    // converts it to the column's type.
                                    myparams.Add(new SqlParameter("@" + dic[i], value));
                                }
                                catch (Exception e)
                                {
                                    this.Invoke(new MethodInvoker(delegate
                                    {
                                        richTextBox1.AppendText(Environment.NewLine+e.Message);
                                    }));
                                    return;
                                }
                            }
                            // Inserts a bare row with this Services_id when none exists, then
                            // applies the UPDATE. For row "7^Bob", this creates id 7 if needed and
                            // then sets Name to Bob.
                            GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(trans, "IF not exists ( select 1 from "+tableName+" where Services_id =@Services_id) BEGIN "+ "insert into "+tableName+"  (Services_id) values(@Services_id) " + " END "+sb.ToString(), myparams.ToArray());
                            this.Invoke(new MethodInvoker(delegate
                                {
                                    richTextBox1.Text = "行" + row + "导入完成";
                                }));
                            
                        }
                        // On success the backup is dropped inside the same transaction, just
                        // before Commit, so a completed run leaves no _BAK table.
                        GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(trans, "if object_id('" + tableName + "_BAK') is not null drop table " + tableName + "_BAK");
                        trans.Commit();
                        this.Invoke(new MethodInvoker(delegate
                        {
                            btn_delete_import.Enabled = true;
                            richTextBox1.Text = "导入已完成";
                        }));
                        sr.Close();
                        fs.Close();
                    }
                }
                catch (Exception importError)
                {
                    // Reports any database or file error from the transactional block and
                    // re-enables the import button.
                    this.Invoke(new MethodInvoker(delegate
                    {
                        btn_delete_import.Enabled = true;
                        richTextBox1.AppendText(Environment.NewLine + importError.Message);
                    }));
                    // Uses the overload without a transaction to remove a _BAK table after a
                    // failure.
                    GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("if object_id('" + tableName + "_BAK') is not null drop table " + tableName + "_BAK");
                }
            }
            catch (Exception e)
            {
                // Catches failures of the schema query, for example when the table does not exist.
                this.Invoke(new MethodInvoker(delegate
                {
                    btn_delete_import.Enabled = true;
                    richTextBox1.AppendText(Environment.NewLine + e.Message);
                }));
            }
        }

        /// <summary>
        /// Validates the selection on the UI thread before any work starts.
        /// </summary>
        private void btn_delete_import_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(tb_package_path.Text))
            {
                MessageBox.Show("请先选择文件");
                return;
            }
            if (string.IsNullOrEmpty(tableName))
            {
                MessageBox.Show("请先选择文件");   
                return;
            }
            // Accepts only letters, digits and '_' in the table name, because the name is placed
            // directly into SQL text.
            foreach (char ch in tableName)
            {
                if (!char.IsLetterOrDigit(ch) && ch != '_')
                {
                    MessageBox.Show("文件名不是有效的表名");
                    return;
                }
            }
            richTextBox1.AppendText(Environment.NewLine + "开始导入..这会很耗时...请耐心等待");
            // Stays disabled while the import runs. Import enables it again when it finishes, or
            // when it reports a header, row-length or query failure.
            btn_delete_import.Enabled = false;
            // Runs Import off the UI thread so the control stays responsive. Import therefore uses
            // Invoke for every UI update.
            Thread t1 = new Thread(Import);
            t1.Start();
        }

        /// <summary>
        /// Disposes the designer component container when the control is disposed.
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
        /// Lays out the path box, browse button, import button and log box, and wires the two click
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_find_file = new System.Windows.Forms.Button();
            this.tb_package_path = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btn_delete_import = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // btn_find_file
            // 
            this.btn_find_file.Location = new System.Drawing.Point(587, 22);
            this.btn_find_file.Name = "btn_find_file";
            this.btn_find_file.Size = new System.Drawing.Size(34, 23);
            this.btn_find_file.TabIndex = 9;
            this.btn_find_file.Text = "...";
            this.btn_find_file.UseVisualStyleBackColor = true;
            this.btn_find_file.Click += new System.EventHandler(this.btn_find_file_Click);
            // 
            // tb_package_path
            // 
            this.tb_package_path.Location = new System.Drawing.Point(165, 23);
            this.tb_package_path.Name = "tb_package_path";
            this.tb_package_path.ReadOnly = true;
            this.tb_package_path.Size = new System.Drawing.Size(422, 21);
            this.tb_package_path.TabIndex = 6;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(627, 27);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(305, 12);
            this.label8.TabIndex = 7;
            this.label8.Text = "文件名即表名，首行为列名，列以^分隔";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 27);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(149, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "请选择要导入的文件：";
            // 
            // btn_delete_import
            // 
            this.btn_delete_import.Location = new System.Drawing.Point(165, 50);
            this.btn_delete_import.Name = "btn_delete_import";
            this.btn_delete_import.Size = new System.Drawing.Size(160, 36);
            this.btn_delete_import.TabIndex = 10;
            this.btn_delete_import.Text = "导入";
            this.btn_delete_import.UseVisualStyleBackColor = true;
            this.btn_delete_import.Click += new System.EventHandler(this.btn_delete_import_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(107, 105);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 8;
            this.label1.Text = "导入日志";
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(167, 105);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(454, 414);
            this.richTextBox1.TabIndex = 11;
            this.richTextBox1.Text = "";
            // 
            // UImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.btn_delete_import);
            this.Controls.Add(this.btn_find_file);
            this.Controls.Add(this.tb_package_path);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Name = "UImport";
            this.Size = new System.Drawing.Size(939, 594);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
