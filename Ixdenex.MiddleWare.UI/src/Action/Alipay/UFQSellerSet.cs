/*
 * Edits the seller's share of the 3, 6 and 12 instalment fees as three percent fields, 0 to 100
 * with two decimals. The constructor builds the fields and then loads each one from its system
 * option, with "4" as the default. The save button writes all three back in the same order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>
    /// 花呗分期商家承担费率: the seller's share (percent) of the 3, 6 and 12 instalment fees, kept
    /// in the system options the middleware's Alipay settings read (ap_hb_fq_ratio_three, _six,
    /// _twelve; default 4). The panel UAlipayTab opens.
    /// </summary>
    public class UFQSellerSet : UserControl
    {
        /// <summary>
        /// Same order as the fields and labels: index 0 is 3 instalments, 1 is 6 and 2 is 12.
        /// </summary>
        private static readonly string[] Keys = { "ap_hb_fq_ratio_three", "ap_hb_fq_ratio_six", "ap_hb_fq_ratio_twelve" };
        private readonly NumericUpDown[] ratios = new NumericUpDown[3];
        private Button btn_enter;

        public UFQSellerSet()
        {
            InitializeComponent();
            try
            {
                for (int i = 0; i < Keys.Length; i++)
                {
                    // A value that is not a number, or is above 100, throws and ends the loop, so
                    // the fields after it keep 0.
                    ratios[i].Value = decimal.Parse(GlobalHelper._Global.GetSysOptionValue(Keys[i], "4"));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("初始化数据库配置信息失败，详细信息如下：" + ex.ToString());
            }
        }

        private void btn_enter_Click(object sender, EventArgs e)
        {
            try
            {
                // A write that fails ends the loop, so the options after it are not written.
                for (int i = 0; i < Keys.Length; i++)
                {
                    GlobalHelper._Global.SetSysOptionValue(Keys[i], ratios[i].Value.ToString());
                }
                MessageBox.Show("保存成功");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void InitializeComponent()
        {
            string[] names = { "3期商家承担(%)", "6期商家承担(%)", "12期商家承担(%)" };
            for (int i = 0; i < names.Length; i++)
            {
                Controls.Add(new Label() { Text = names[i], AutoSize = true, Location = new Point(30, 23 + i * 30) });
                ratios[i] = new NumericUpDown() { DecimalPlaces = 2, Maximum = 100, Location = new Point(160, 20 + i * 30), Size = new Size(120, 21) };
                Controls.Add(ratios[i]);
            }
            btn_enter = new Button() { Name = "btn_enter", Text = "保存", Location = new Point(160, 120), Size = new Size(139, 36) };
            btn_enter.Click += btn_enter_Click;
            Controls.Add(btn_enter);
            Name = "UFQSellerSet";
            Size = new Size(750, 533);
        }
    }
}
