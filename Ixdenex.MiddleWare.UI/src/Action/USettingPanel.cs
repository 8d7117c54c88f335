using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action
{
    /// <summary>
    /// The frame of the settings panels that read one settings record through their helper and
    /// write it back on 保存 (翼支付, 零钱宝, 和包, OK支付, 手机助手, 供应链查询, 扫码购, 支付宝, 自助收银): the
    /// record is loaded once the panel's controls stand, shown, read back and saved; a save that
    /// succeeds closes the dialog the panel sits in and shows the helper's message. Each panel
    /// lays out its controls and says how the record is shown and read back.
    /// </summary>
    public abstract class USettingPanel<T> : UserControl where T : class
    {
        protected delegate bool LoadSetting(out T setting, ref string message);
        protected delegate bool SaveSetting(T setting, ref string message);

        private SaveSetting save;

        /// <summary>Shows the stored record and makes the button save what the controls hold.</summary>
        protected void Bind(Button btn_enter, LoadSetting load, SaveSetting save)
        {
            this.save = save;
            btn_enter.Click += btn_enter_Click;
            string message = "";
            T setting;
            try
            {
                if (load(out setting, ref message))
                {
                    ShowSetting(setting);
                }
                else
                {
                    MessageBox.Show(message);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("初始化数据库配置信息失败，详细信息如下：" + ex.ToString());
            }
        }

        protected abstract void ShowSetting(T setting);

        /// <summary>The record the controls hold; null when there is nothing to save (the user is told why).</summary>
        protected abstract T ReadSetting();

        /// <summary>After a save that succeeded.</summary>
        protected virtual void Saved(string message)
        {
            this.FindForm().DialogResult = DialogResult.OK;
            MessageBox.Show(message);
        }

        private void btn_enter_Click(object sender, EventArgs e)
        {
            string message = "";
            try
            {
                T setting = ReadSetting();
                if (setting == null)
                    return;
                if (save(setting, ref message))
                {
                    Saved(message);
                    return;
                }
                MessageBox.Show(message);
            }
            catch (Exception ex)
            {
                MessageBox.Show("保存数据库配置信息失败，详细信息如下：" + ex.ToString());
            }
        }
    }

    /// <summary>A settings record shown field by field in a property grid, above 保存.</summary>
    public class USettingGrid<T> : USettingPanel<T> where T : class
    {
        private readonly PropertyGrid pg_setting;

        protected USettingGrid(string name, LoadSetting load, SaveSetting save)
        {
            pg_setting = new PropertyGrid() { Name = "pg_setting", Location = new Point(30, 20), Size = new Size(600, 420), ToolbarVisible = false };
            Button btn_enter = new Button() { Name = "btn_enter", Text = "保存", Location = new Point(30, 455), Size = new Size(139, 36) };
            Controls.AddRange(new Control[] { pg_setting, btn_enter });
            Name = name;
            Size = new Size(750, 533);
            Bind(btn_enter, load, save);
        }

        protected override void ShowSetting(T setting)
        {
            pg_setting.SelectedObject = setting;
        }

        protected override T ReadSetting()
        {
            return pg_setting.SelectedObject as T;
        }
    }

    /// <summary>A settings record shown as captioned fields in two columns, 保存 last.</summary>
    public abstract class USettingFields<T> : USettingPanel<T> where T : class
    {
        private readonly TableLayoutPanel table = new TableLayoutPanel() { ColumnCount = 2, Dock = DockStyle.Fill, AutoScroll = true };

        protected TextBox AddField(string caption)
        {
            return AddField(caption, new TextBox() { Width = 400 });
        }

        protected TControl AddField<TControl>(string caption, TControl control) where TControl : Control
        {
            table.Controls.Add(new Label() { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(control);
            return control;
        }

        /// <summary>Puts the branch switch and 保存 below the fields and loads the record.</summary>
        protected void EndFields(string name, CheckBox cb_OpenBranch, LoadSetting load, SaveSetting save)
        {
            Button btn_enter = new Button() { Name = "btn_enter", Text = "保存", Size = new Size(139, 36) };
            table.Controls.Add(cb_OpenBranch);
            table.Controls.Add(btn_enter);
            Controls.Add(table);
            Name = name;
            Size = new Size(750, 533);
            Bind(btn_enter, load, save);
        }
    }

    /// <summary>An address and a web-service switch, above 保存 (手机助手, 供应链查询).</summary>
    public abstract class USettingAddress<T> : USettingPanel<T> where T : class
    {
        protected readonly TextBox tb_Url;
        protected readonly CheckBox cb_webservice;

        protected USettingAddress(string caption, string urlName, LoadSetting load, SaveSetting save)
        {
            Label label = new Label() { Text = caption, AutoSize = true, Location = new Point(30, 33) };
            tb_Url = new TextBox() { Name = urlName, Location = new Point(130, 30), Size = new Size(400, 21) };
            cb_webservice = new CheckBox() { Name = "cb_webservice", Text = "WebService", AutoSize = true, Location = new Point(130, 65) };
            Button btn_enter = new Button() { Name = "btn_enter", Text = "保存", Location = new Point(130, 100), Size = new Size(139, 36) };
            Controls.AddRange(new Control[] { label, tb_Url, cb_webservice, btn_enter });
            Name = "UBaseSet";
            Size = new Size(750, 533);
            Bind(btn_enter, load, save);
        }

        protected abstract T Make(string url, bool webservice);

        protected override T ReadSetting()
        {
            if (string.IsNullOrEmpty(tb_Url.Text.Trim()))
            {
                MessageBox.Show("地址不能为空");
                return null;
            }
            return Make(tb_Url.Text.Trim(), cb_webservice.Checked);
        }
    }
}
