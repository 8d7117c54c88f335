using System.Drawing;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Models.OpenToolInfo;

namespace Ixdenex.MiddleWare.UI.OpenedFunctionCheck
{
    /// <summary>
    /// 功能测试: the test window of a function button (UFuncationButton). It holds the test panel
    /// written for the function (UIntergralPay for 积分付款); a function without one shows so.
    /// </summary>
    public class FrmFunctionTest : Form
    {
        public FrmFunctionTest(OpenToolType type, string title)
        {
            Control panel;
            if (type == OpenToolType.IntegralPay)
                panel = new UIntergralPay();
            else
                panel = new Label() { Text = title + " 没有测试项", TextAlign = ContentAlignment.MiddleCenter };
            this.Text = title + " 功能测试";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(System.Math.Max(panel.Width, 400), System.Math.Max(panel.Height, 200));
            panel.Dock = DockStyle.Fill;
            this.Controls.Add(panel);
        }
    }
}
