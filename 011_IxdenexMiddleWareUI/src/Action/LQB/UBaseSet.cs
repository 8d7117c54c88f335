using System;
using System.Drawing;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
namespace Ixdenex.MiddleWare.UI.Action.LQB
{
    /// <summary>
    /// 零钱宝基础配置: the settings that LQBHelper reads and saves (LQBSettingInfo), shown field by field;
    /// 保存 writes them (the panel the tab opens; missing from the first commit).
    /// </summary>
    public class UBaseSet : UserControl
    {
        private PropertyGrid pg_setting;
        private Button btn_enter;

        public UBaseSet()
        {
            InitializeComponent();
            string message = "";
            LQBSettingInfo setting;
            try
            {
                if (LQBHelper._LqbHelper.GetDatabaseLQBInfo(out setting, ref message))
                {
                    pg_setting.SelectedObject = setting;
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

        private void btn_enter_Click(object sender, EventArgs e)
        {
            LQBSettingInfo setting = pg_setting.SelectedObject as LQBSettingInfo;
            if (setting == null)
                return;
            string message = "";
            if (LQBHelper._LqbHelper.SaveLQBSetting(setting, ref message))
            {
                this.FindForm().DialogResult = DialogResult.OK;
            }
            MessageBox.Show(message);
        }

        private void InitializeComponent()
        {
            pg_setting = new PropertyGrid() { Name = "pg_setting", Location = new Point(30, 20), Size = new Size(600, 420), ToolbarVisible = false };
            btn_enter = new Button() { Name = "btn_enter", Text = "保存", Location = new Point(30, 455), Size = new Size(139, 36) };
            btn_enter.Click += btn_enter_Click;
            Controls.AddRange(new Control[] { pg_setting, btn_enter });
            Name = "UBaseSet";
            Size = new Size(750, 533);
        }
    }
}
