/*
 * Queries one page of shop applications between two dates and shows them in a grid. The button
 * passes the type, mode, formatted dates and page number to AlipayHelper.QueryInformation. On
 * success the call fills the rows and the page count. On failure its message is shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Aop.Api.Domain;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>
    /// 申请单查询: the shop applications registered with Alipay between two dates, one page at a
    /// time (AlipayHelper.QueryInformation). The panel UAlipayTab opens.
    /// </summary>
    public class UQueryOption : UserControl
    {
        private TextBox tb_type;
        private TextBox tb_mode;
        private DateTimePicker dt_start;
        private DateTimePicker dt_end;
        private NumericUpDown num_page;
        private Label lbl_sumPage;
        private Button btn_query;
        private DataGridView dg_orders;

        public UQueryOption()
        {
            InitializeComponent();
        }

        private void btn_query_Click(object sender, EventArgs e)
        {
            string sumPage = "";
            string message = "";
            List<BizOrderQueryResponse> orders = new List<BizOrderQueryResponse>();
            // Dates go as "yyyy-MM-dd HH:mm:ss". The page goes as text, e.g. "1", since num_page
            // never drops below 1.
            if (AlipayHelper.Instance().QueryInformation(tb_type.Text.Trim(), tb_mode.Text.Trim(), dt_start.Value.ToString("yyyy-MM-dd HH:mm:ss"), dt_end.Value.ToString("yyyy-MM-dd HH:mm:ss"), num_page.Value.ToString(), ref sumPage, ref orders, ref message))
            {
                dg_orders.DataSource = orders;
                lbl_sumPage.Text = "共 " + sumPage + " 页";
            }
            else
            {
                // The grid and page count keep the previous query's results.
                MessageBox.Show(message);
            }
        }

        private void InitializeComponent()
        {
            tb_type = new TextBox() { Name = "tb_type", Text = "SHOP", Location = new Point(90, 20), Size = new Size(120, 21) };
            tb_mode = new TextBox() { Name = "tb_mode", Text = "NORMAL", Location = new Point(300, 20), Size = new Size(120, 21) };
            dt_start = new DateTimePicker() { Name = "dt_start", Location = new Point(90, 50), Size = new Size(160, 21), Value = DateTime.Today.AddDays(-30) };
            dt_end = new DateTimePicker() { Name = "dt_end", Location = new Point(300, 50), Size = new Size(160, 21) };
            num_page = new NumericUpDown() { Name = "num_page", Minimum = 1, Maximum = 100000, Location = new Point(520, 20), Size = new Size(60, 21) };
            lbl_sumPage = new Label() { Name = "lbl_sumPage", AutoSize = true, Location = new Point(590, 23) };
            btn_query = new Button() { Name = "btn_query", Text = "查询", Location = new Point(520, 48), Size = new Size(100, 26) };
            btn_query.Click += btn_query_Click;
            dg_orders = new DataGridView() { Name = "dg_orders", Location = new Point(30, 85), Size = new Size(690, 420), ReadOnly = true, AllowUserToAddRows = false };
            Controls.AddRange(new Control[]
            {
                new Label() { Text = "业务类型", AutoSize = true, Location = new Point(30, 23) }, tb_type,
                new Label() { Text = "模式", AutoSize = true, Location = new Point(250, 23) }, tb_mode,
                new Label() { Text = "开始时间", AutoSize = true, Location = new Point(30, 53) }, dt_start,
                new Label() { Text = "结束时间", AutoSize = true, Location = new Point(250, 53) }, dt_end,
                new Label() { Text = "页码", AutoSize = true, Location = new Point(480, 23) }, num_page, lbl_sumPage,
                btn_query, dg_orders
            });
            Name = "UQueryOption";
            Size = new Size(750, 533);
        }
    }
}
