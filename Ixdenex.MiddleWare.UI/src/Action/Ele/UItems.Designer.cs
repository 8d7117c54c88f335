using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.Ele
{
    public partial class UItems : UserControl
    {
        // Layout of the list screen: the branch
        // choice and one tab a list, each with its search box, paging buttons and grid.
        public UItems()
        {
            InitializeComponent();
        }

        private System.ComponentModel.IContainer components = null;
        private ComboBox cmb_branchs;
        private TabControl tabControl1;
        private TabPage tab_items;
        private FlowLayoutPanel bar_items;
        private TextBox items_content;
        private Button items_refresh;
        private Button items_FirstPage;
        private Button items_PreviousPage;
        private Button items_NextPage;
        private Button items_LastPage;
        private TextBox items_Page;
        private Label items_total_page;
        private TextBox items_ShowCount;
        private DataGridView dg_items;
        private TabPage tab_no_items;
        private FlowLayoutPanel bar_no_items;
        private TextBox no_items_content;
        private Button no_items_refresh;
        private Button no_items_FirstPage;
        private Button no_items_PreviousPage;
        private Button no_items_NextPage;
        private Button no_items_LastPage;
        private TextBox no_items_Page;
        private Label no_items_total_page;
        private TextBox no_items_ShowCount;
        private DataGridView dg_no_item;
        private TabPage tab_err_items;
        private FlowLayoutPanel bar_err_items;
        private TextBox err_items_content;
        private Button err_items_refresh;
        private Button err_items_FirstPage;
        private Button err_items_PreviousPage;
        private Button err_items_NextPage;
        private Button err_items_LastPage;
        private TextBox err_items_Page;
        private Label err_items_total_page;
        private TextBox err_items_ShowCount;
        private DataGridView dg_err_item;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmb_branchs = new ComboBox();
            this.tabControl1 = new TabControl();
            this.SuspendLayout();
            this.cmb_branchs.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmb_branchs.Dock = DockStyle.Top;
            this.cmb_branchs.Name = "cmb_branchs";
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            // items
            this.tab_items = new TabPage("物品");
            this.bar_items = new FlowLayoutPanel();
            this.items_content = new TextBox();
            this.items_refresh = new Button();
            this.items_FirstPage = new Button();
            this.items_PreviousPage = new Button();
            this.items_NextPage = new Button();
            this.items_LastPage = new Button();
            this.items_Page = new TextBox();
            this.items_total_page = new Label();
            this.items_ShowCount = new TextBox();
            this.dg_items = new DataGridView();
            this.items_content.Name = "items_content";
            this.items_refresh.Name = "items_refresh";
            this.items_refresh.Text = "查询";
            this.items_refresh.Click += new System.EventHandler(this.items_refresh_Click);
            this.items_FirstPage.Name = "items_FirstPage";
            this.items_FirstPage.Text = "首页";
            this.items_FirstPage.Click += new System.EventHandler(this.items_FirstPage_Click);
            this.items_PreviousPage.Name = "items_PreviousPage";
            this.items_PreviousPage.Text = "上一页";
            this.items_PreviousPage.Click += new System.EventHandler(this.items_PreviousPage_Click);
            this.items_NextPage.Name = "items_NextPage";
            this.items_NextPage.Text = "下一页";
            this.items_NextPage.Click += new System.EventHandler(this.items_NextPage_Click);
            this.items_LastPage.Name = "items_LastPage";
            this.items_LastPage.Text = "末页";
            this.items_LastPage.Click += new System.EventHandler(this.items_LastPage_Click);
            this.items_Page.Name = "items_Page";
            this.items_Page.Width = 40;
            this.items_total_page.Name = "items_total_page";
            this.items_total_page.AutoSize = true;
            this.items_ShowCount.Name = "items_ShowCount";
            this.items_ShowCount.Width = 40;
            this.items_ShowCount.Text = "20";
            this.bar_items.Dock = DockStyle.Top;
            this.bar_items.AutoSize = true;
            this.bar_items.Controls.AddRange(new Control[] { this.items_content, this.items_refresh, this.items_FirstPage, this.items_PreviousPage, this.items_Page, this.items_NextPage, this.items_LastPage, this.items_total_page, this.items_ShowCount });
            this.dg_items.Name = "dg_items";
            this.dg_items.Dock = DockStyle.Fill;
            this.dg_items.AllowUserToAddRows = false;
            this.dg_items.ReadOnly = true;
            // One column a cell that the list adds to each row, in that order.
            this.dg_items.Columns.AddRange(new DataGridViewColumn[] {
                new DataGridViewTextBoxColumn() { HeaderText = "id" },
                new DataGridViewTextBoxColumn() { HeaderText = "物品编码" },
                new DataGridViewTextBoxColumn() { HeaderText = "通用名" },
                new DataGridViewTextBoxColumn() { HeaderText = "规格" },
                new DataGridViewTextBoxColumn() { HeaderText = "简称" },
                new DataGridViewTextBoxColumn() { HeaderText = "名称" },
                new DataGridViewTextBoxColumn() { HeaderText = "单位编码" },
                new DataGridViewButtonColumn() { HeaderText = "操作" } });
            this.tab_items.Controls.Add(this.dg_items);
            this.tab_items.Controls.Add(this.bar_items);
            this.tabControl1.TabPages.Add(this.tab_items);
            // no_items
            this.tab_no_items = new TabPage("未上传物品");
            this.bar_no_items = new FlowLayoutPanel();
            this.no_items_content = new TextBox();
            this.no_items_refresh = new Button();
            this.no_items_FirstPage = new Button();
            this.no_items_PreviousPage = new Button();
            this.no_items_NextPage = new Button();
            this.no_items_LastPage = new Button();
            this.no_items_Page = new TextBox();
            this.no_items_total_page = new Label();
            this.no_items_ShowCount = new TextBox();
            this.dg_no_item = new DataGridView();
            this.no_items_content.Name = "no_items_content";
            this.no_items_refresh.Name = "no_items_refresh";
            this.no_items_refresh.Text = "查询";
            this.no_items_refresh.Click += new System.EventHandler(this.no_items_refresh_Click);
            this.no_items_FirstPage.Name = "no_items_FirstPage";
            this.no_items_FirstPage.Text = "首页";
            this.no_items_FirstPage.Click += new System.EventHandler(this.no_items_FirstPage_Click);
            this.no_items_PreviousPage.Name = "no_items_PreviousPage";
            this.no_items_PreviousPage.Text = "上一页";
            this.no_items_PreviousPage.Click += new System.EventHandler(this.no_items_PreviousPage_Click);
            this.no_items_NextPage.Name = "no_items_NextPage";
            this.no_items_NextPage.Text = "下一页";
            this.no_items_NextPage.Click += new System.EventHandler(this.no_items_NextPage_Click);
            this.no_items_LastPage.Name = "no_items_LastPage";
            this.no_items_LastPage.Text = "末页";
            this.no_items_LastPage.Click += new System.EventHandler(this.no_items_LastPage_Click);
            this.no_items_Page.Name = "no_items_Page";
            this.no_items_Page.Width = 40;
            this.no_items_total_page.Name = "no_items_total_page";
            this.no_items_total_page.AutoSize = true;
            this.no_items_ShowCount.Name = "no_items_ShowCount";
            this.no_items_ShowCount.Width = 40;
            this.no_items_ShowCount.Text = "20";
            this.bar_no_items.Dock = DockStyle.Top;
            this.bar_no_items.AutoSize = true;
            this.bar_no_items.Controls.AddRange(new Control[] { this.no_items_content, this.no_items_refresh, this.no_items_FirstPage, this.no_items_PreviousPage, this.no_items_Page, this.no_items_NextPage, this.no_items_LastPage, this.no_items_total_page, this.no_items_ShowCount });
            this.dg_no_item.Name = "dg_no_item";
            this.dg_no_item.Dock = DockStyle.Fill;
            this.dg_no_item.AllowUserToAddRows = false;
            this.dg_no_item.ReadOnly = true;
            // One column a cell that the list adds to each row, in that order.
            this.dg_no_item.Columns.AddRange(new DataGridViewColumn[] {
                new DataGridViewTextBoxColumn() { HeaderText = "名称" },
                new DataGridViewTextBoxColumn() { HeaderText = "单位编码" } });
            this.tab_no_items.Controls.Add(this.dg_no_item);
            this.tab_no_items.Controls.Add(this.bar_no_items);
            this.tabControl1.TabPages.Add(this.tab_no_items);
            // err_items
            this.tab_err_items = new TabPage("上传失败");
            this.bar_err_items = new FlowLayoutPanel();
            this.err_items_content = new TextBox();
            this.err_items_refresh = new Button();
            this.err_items_FirstPage = new Button();
            this.err_items_PreviousPage = new Button();
            this.err_items_NextPage = new Button();
            this.err_items_LastPage = new Button();
            this.err_items_Page = new TextBox();
            this.err_items_total_page = new Label();
            this.err_items_ShowCount = new TextBox();
            this.dg_err_item = new DataGridView();
            this.err_items_content.Name = "err_items_content";
            this.err_items_refresh.Name = "err_items_refresh";
            this.err_items_refresh.Text = "查询";
            this.err_items_refresh.Click += new System.EventHandler(this.err_items_refresh_Click);
            this.err_items_FirstPage.Name = "err_items_FirstPage";
            this.err_items_FirstPage.Text = "首页";
            this.err_items_FirstPage.Click += new System.EventHandler(this.err_items_FirstPage_Click);
            this.err_items_PreviousPage.Name = "err_items_PreviousPage";
            this.err_items_PreviousPage.Text = "上一页";
            this.err_items_PreviousPage.Click += new System.EventHandler(this.err_items_PreviousPage_Click);
            this.err_items_NextPage.Name = "err_items_NextPage";
            this.err_items_NextPage.Text = "下一页";
            this.err_items_NextPage.Click += new System.EventHandler(this.err_items_NextPage_Click);
            this.err_items_LastPage.Name = "err_items_LastPage";
            this.err_items_LastPage.Text = "末页";
            this.err_items_LastPage.Click += new System.EventHandler(this.err_items_LastPage_Click);
            this.err_items_Page.Name = "err_items_Page";
            this.err_items_Page.Width = 40;
            this.err_items_total_page.Name = "err_items_total_page";
            this.err_items_total_page.AutoSize = true;
            this.err_items_ShowCount.Name = "err_items_ShowCount";
            this.err_items_ShowCount.Width = 40;
            this.err_items_ShowCount.Text = "20";
            this.bar_err_items.Dock = DockStyle.Top;
            this.bar_err_items.AutoSize = true;
            this.bar_err_items.Controls.AddRange(new Control[] { this.err_items_content, this.err_items_refresh, this.err_items_FirstPage, this.err_items_PreviousPage, this.err_items_Page, this.err_items_NextPage, this.err_items_LastPage, this.err_items_total_page, this.err_items_ShowCount });
            this.dg_err_item.Name = "dg_err_item";
            this.dg_err_item.Dock = DockStyle.Fill;
            this.dg_err_item.AllowUserToAddRows = false;
            this.dg_err_item.ReadOnly = true;
            // One column a cell that the list adds to each row, in that order.
            this.dg_err_item.Columns.AddRange(new DataGridViewColumn[] {
                new DataGridViewTextBoxColumn() { HeaderText = "businessid" },
                new DataGridViewTextBoxColumn() { HeaderText = "msg" },
                new DataGridViewTextBoxColumn() { HeaderText = "draft_code" },
                new DataGridViewTextBoxColumn() { HeaderText = "createtime" },
                new DataGridViewTextBoxColumn() { HeaderText = "businesstype" },
                new DataGridViewButtonColumn() { HeaderText = "操作" } });
            this.tab_err_items.Controls.Add(this.dg_err_item);
            this.tab_err_items.Controls.Add(this.bar_err_items);
            this.tabControl1.TabPages.Add(this.tab_err_items);
            // UItems
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.cmb_branchs);
            this.Name = "UItems";
            this.Size = new System.Drawing.Size(900, 560);
            this.ResumeLayout(false);
        }
    }
}
