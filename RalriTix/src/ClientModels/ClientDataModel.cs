/*
 * Declares attributes that describe how a data model is shown as a table. DataDescribeAttribute
 * sets the table's click behaviour and toolbar buttons, and DataColumnDescribeAttribute describes
 * each column. QueryPanelAttribute sets which filter lists and date fields appear and their
 * titles, while DataShowTypeInfoAttribute and DataChartAttribute hold chart settings. These
 * attributes only hold values set by their constructors; chained constructors fill defaults first
 * and then overwrite them, so the shorter forms decide every value not passed. The file also
 * declares four serializable SQL item types with the same shape, and DbUpdateInstance, which
 * gathers them into one list per kind.
 */
using System;
using System.Collections.Generic;

namespace RalriTix.ClientModels
{
    /// <summary>
    /// 是否可以点击，点击后的弹出方式
    /// </summary>
    public enum DataClickType
    {
        /// <summary>
        /// 不展示明细
        /// </summary>
        不展示明细 = 0,
        /// <summary>
        /// 列表明细
        /// </summary>
        列表明细  = 1,
        /// <summary>
        /// 属性详情 多表头竖向明细
        /// </summary>
        属性详情 = 2,
    }

    /// <summary>
    /// 数据表说明
    /// </summary>
    public class DataDescribeAttribute : Attribute
    {
        /// <summary>
        /// Sets the click behaviour and gives the toolbar flags defaults: show_add_data false and
        /// the other six show_* flags true. first_browser_load_data is not assigned here, so it
        /// stays false unless the longer constructor sets it.
        /// </summary>
        public DataDescribeAttribute(bool is_click_detail, DataClickType click_type,string click_index)
        {
            this.click_index = click_index;
            this.click_type = click_type;
            this.is_click_detail = is_click_detail;

            this.show_add_data = false;
            this.show_columns = true;
            this.show_export = true;
            this.show_query_panel = true;
            this.show_refresh = true;
            this.show_search = true;
            this.show_toggle = true;
        }

        /// <summary>
        /// Runs the short constructor first, then overwrites all seven show_* flags and sets
        /// first_browser_load_data, so no default survives in this form. Arguments come in the
        /// order refresh, export, toggle, columns, search, query panel, add data, first load.
        /// CustomInfo passes true, false, false, false, true, false, true, true, which shows
        /// refresh, search and add data and loads data on first open.
        /// </summary>
        public DataDescribeAttribute( bool is_click_detail, DataClickType click_type, string click_index, bool show_refresh, bool show_export, bool show_toggle, bool show_columns, bool show_search, bool show_query_panel, bool show_add_data, bool first_browser_load_data)
            : this(is_click_detail, click_type, click_index)
        {
            this.show_add_data = show_add_data;
            this.show_columns = show_columns;
            this.show_export = show_export;
            this.show_query_panel = show_query_panel;
            this.show_refresh = show_refresh;
            this.show_search = show_search;
            this.show_toggle = show_toggle;
            this.first_browser_load_data = first_browser_load_data;
        }
        /// <summary>
        /// 在桌面端是否内层数据列表
        /// </summary>
        public bool is_click_detail{ get; set; }
        /// <summary>
        /// 点击后的弹出方式
        /// </summary>
        public DataClickType click_type { get; set; }
        /// <summary>
        /// 点击的标识列,用于判断跳去到某张表
        /// </summary>
        public string click_index { get; set; }


        /// <summary>
        /// 展示刷新按钮
        /// </summary>
        public bool show_refresh { get; set; }
        /// <summary>
        /// 展示导出按钮
        /// </summary>
        public bool show_export { get; set; }
        /// <summary>
        /// 展示列表展开按钮
        /// </summary>
        public bool show_toggle { get; set; }
        /// <summary>
        /// 展示字段展按钮
        /// </summary>
        public bool show_columns { get; set; }
        /// <summary>
        /// 展示查询条件按钮
        /// </summary>
        public bool show_search { get; set; }
        /// <summary>
        /// 展示查询面板按钮
        /// </summary>
        public bool show_query_panel { get; set; }
        /// <summary>
        /// 展示增删改按钮
        /// </summary>
        public bool show_add_data { get; set; }
        /// <summary>
        /// 首次打开是否加载数据
        /// </summary>
        public bool first_browser_load_data { get; set; }
    }

    /// <summary>
    /// 列的说明
    /// </summary>
    public class DataColumnDescribeAttribute : Attribute
    {
        /// <summary>
        /// 层次序号
        /// </summary>
        /// <param name="tab_index">层次索引 1-2-3</param>
        /// <param name="db_name">数据库列名</param>
        /// <param name="title">列标题</param>
        /// <param name="pc_visible">电脑是否显示</param>
        /// <param name="mobile_visible">手机是否显示</param>
        /// <param name="default_width">默认宽度</param>
        /// <param name="auto_width">自动宽度</param>
        /// <param name="text_align">前端对齐方式</param>
        public DataColumnDescribeAttribute(int tab_index, string db_name,string title, bool pc_visible, bool mobile_visible, int default_width, int auto_width, string text_align = "left")
        {
            // Copies the arguments. auto_title starts equal to title, so it keeps the declared
            // text if title is changed later. In this form client_click stays null and checkbox
            // stays false.
            this.tab_index = tab_index;
            this.auto_width = auto_width;
            this.db_name =db_name;
            this.default_width = default_width;
            this.title = title;
            this.auto_title = title;
            this.mobile_visible = mobile_visible;
            this.pc_visible = pc_visible;
            this.text_align = text_align;
        }

        /// <summary>
        /// 层次序号
        /// </summary>
        /// <param name="tab_index">层次索引 1-2-3</param>
        /// <param name="db_name">数据库列名</param>
        /// <param name="title">列标题</param>
        /// <param name="pc_visible">电脑是否显示</param>
        /// <param name="mobile_visible">手机是否显示</param>
        /// <param name="default_width">默认宽度</param>
        /// <param name="auto_width">自动宽度</param>
        /// <param name="client_click">前端点击类型</param>
        /// <param name="text_align">前端对齐方式</param>
        public DataColumnDescribeAttribute(int tab_index, string db_name, string title, bool pc_visible, bool mobile_visible, int default_width, int auto_width, string client_click, string text_align = "left") : this(tab_index, db_name, title, pc_visible, mobile_visible, default_width, auto_width, text_align) 
        {
            // Runs the base form first, then adds client_click. With eight arguments ending in a
            // string, C# prefers the first constructor because it needs no default value. So
            // [DataColumnDescribe(1, "serial_no", "序列号", true, true, 50, 50, "left")] sets
            // text_align to "left" and leaves client_click null. With nine arguments, as on
            // CustomInfo.option, this constructor takes "click" and "left".
            this.client_click = client_click;
        }


        /// <summary>
        /// 层次序号
        /// </summary>
        /// <param name="tab_index">层次索引 1-2-3</param>
        /// <param name="db_name">数据库列名</param>
        /// <param name="title">列标题</param>
        /// <param name="pc_visible">电脑是否显示</param>
        /// <param name="mobile_visible">手机是否显示</param>
        /// <param name="default_width">默认宽度</param>
        /// <param name="auto_width">自动宽度</param>
        /// <param name="client_click">前端点击类型</param>
        /// <param name="checkbox">复选框按钮</param>
        /// <param name="text_align">前端对齐方式</param>
        public DataColumnDescribeAttribute(int tab_index, string db_name, string title, bool pc_visible, bool mobile_visible, int default_width, int auto_width, string client_click, bool checkbox, string text_align = "left")
            : this(tab_index, db_name, title, pc_visible, mobile_visible, default_width, auto_width,client_click, text_align)
        {
            // Chains through both shorter forms, so every earlier field is set before checkbox.
            this.checkbox = checkbox;
        }

        /// <summary>
        /// 源来的标题
        /// </summary>
        public string auto_title { get; set; }
        /// <summary>
        /// 层次序号
        /// </summary>
        public int tab_index { get; set; }
        /// <summary>
        /// 字段名
        /// </summary>
        public string db_name { get; set; }
        /// <summary>
        /// 字段标题
        /// </summary>
        public string title { get; set; }
        /// <summary>
        /// 手机端是否可见
        /// </summary>
        public bool mobile_visible { get; set; }
        /// <summary>
        /// PC端是否可见
        /// </summary>
        public bool pc_visible { get; set; }
        /// <summary>
        /// 手动设置宽度
        /// </summary>
        public int default_width { get; set; }
        /// <summary>
        /// 自动设置宽度
        /// </summary>
        public int auto_width { get; set; }
        /// <summary>
        /// 前端对齐方式
        /// </summary>
        public string text_align { get; set; }
        /// <summary>
        /// 前端列点击类型
        /// </summary>
        public string client_click { get; set; }
        /// <summary>
        /// 复选框按钮
        /// </summary>
        public bool checkbox { get; set; }
    }

    /// <summary>
    /// 查询面板
    /// </summary>
    public class QueryPanelAttribute : Attribute
    {
        public QueryPanelAttribute(bool showBranchList, string branchTitle, bool showCustList, string custTitle, bool showSupList, string supTitle, bool showClassList, string classTitle, bool showStartDate, string startDateTitle, bool showEndDate, string endDateTitle, bool showQueryContent, string queryContentTitle, bool showGroupType, string groupTypeTitle, bool showBrandList, string brandTitle)
        {
            // Sets each show flag and title from its own argument. The cashier, salesperson and
            // operator members are not touched and stay false and null.
            this.ShowBranchList = showBranchList;
            this.BranchTitle = branchTitle;
            this.ShowClassList = showClassList;
            this.ClassTitle = classTitle;
            this.ShowCustList = showCustList;
            this.CustTitle = custTitle;
            this.ShowEndDate = showEndDate;
            this.EndDateTitle = endDateTitle;
            this.ShowQueryContent = showQueryContent;
            this.QueryContentTitle = queryContentTitle;
            this.ShowStartDate = showStartDate;
            this.StartDateTitle = startDateTitle;
            this.ShowSupList = showSupList;
            this.SupTitle = supTitle;
            this.ShowGroupType = showGroupType;
            this.GroupTypeTitle = groupTypeTitle;
            this.ShowBrandList = showBrandList;
            this.BrandTitle = brandTitle;
        }

        /// <summary>
        /// Gives fixed default titles to the eight lists and fields it controls. ShowGroupType
        /// stays false and GroupTypeTitle null, as do the cashier, salesperson and operator
        /// members. CustomInfo uses this form with the branch list and both dates turned on.
        /// </summary>
        public QueryPanelAttribute(bool showBranchList, bool showCustList, bool showSupList, bool showClassList, bool showStartDate, bool showEndDate,bool showQueryContent,bool showBrandList)
        {
            this.ShowBranchList = showBranchList;
            this.BranchTitle = "仓库";
            this.ShowClassList = showClassList;
            this.ClassTitle = "类别";
            this.ShowCustList = showCustList;
            this.CustTitle = "客户";
            this.ShowEndDate = showEndDate;
            this.EndDateTitle = "结束时间";
            this.ShowQueryContent = showQueryContent;
            this.QueryContentTitle = "查询内容";
            this.ShowStartDate = showStartDate;
            this.StartDateTitle = "开始时间";
            this.ShowSupList = showSupList;
            this.SupTitle = "供应商";
            this.ShowBrandList = showBrandList;
            this.BrandTitle = "品牌";
        }

        /// <summary>
        /// 统计类型查询条件
        /// </summary>
        public QueryPanelAttribute(bool showBranchList, bool showCustList, bool showSupList, bool showClassList, bool showStartDate, bool showEndDate, bool showQueryContent, bool showGroupType, bool showBrandList):this(showBranchList, showCustList, showSupList, showClassList, showStartDate, showEndDate, showQueryContent, showBrandList)
        {
            // Runs the eight-flag form first, then adds the group type flag with its default
            // title.
            this.ShowGroupType = showGroupType;
            this.GroupTypeTitle = "统计类型";
        }

        public QueryPanelAttribute(bool showBranchList, bool showCustList, bool showSupList, bool showClassList, bool showStartDate, bool showEndDate, bool showQueryContent, bool showGroupType,bool showCashierList,bool showSaleManList,bool showOperList,bool showBrandList):this(showBranchList,showCustList,showSupList,showClassList,showStartDate,showEndDate,showQueryContent,showGroupType, showBrandList)
        {
            // Runs after the nine- and eight-flag forms, so all earlier flags and titles are
            // already set. Its positional order differs from the nine-flag form: showBrandList
            // moves to the end, after the three new lists.
            this.ShowCashierList = showCashierList;
            this.CashierTitle = "收银员";
            this.ShowSaleManList = showSaleManList;
            this.SaleManTitle = "营业员";
            this.ShowOperList = showOperList;
            this.OperTitle = "操作员";
        }

        /// <summary>
        /// 品牌显示
        /// </summary>
        public bool ShowBrandList { get; set; }
        /// <summary>
        /// Title shown with the brand list. The short constructors fill in a default; the full
        /// constructor takes it as an argument.
        /// </summary>
        public string BrandTitle { get; set; }

        /// <summary>
        /// 操作员列表
        /// </summary>
        public bool ShowOperList { get; set; }
        /// <summary>
        /// 操作员标题
        /// </summary>
        public string OperTitle { get; set; }

        /// <summary>
        /// 收银员列表
        /// </summary>
        public bool ShowCashierList { get; set; }
        /// <summary>
        /// 收银员标题
        /// </summary>
        public string CashierTitle { get; set; }

        /// <summary>
        /// 营业员列表
        /// </summary>
        public bool ShowSaleManList { get; set; }
        /// <summary>
        /// 营业员标题
        /// </summary>
        public string SaleManTitle { get; set; }


        /// <summary>
        /// Branch list flag and its title. The full constructor takes both, and the short
        /// constructors supply a default title.
        /// </summary>
        public bool ShowBranchList { get; set; }
        public string BranchTitle { get; set; }

        /// <summary>
        /// 显示客户列表
        /// </summary>
        public bool ShowCustList { get; set; }
        /// <summary>
        /// Customer list title, given by the caller only in the full constructor.
        /// </summary>
        public string CustTitle { get; set; }

        /// <summary>
        /// 显示供应商列表
        /// </summary>
        public bool ShowSupList { get; set; }
        /// <summary>
        /// Supplier list title, given by the caller only in the full constructor.
        /// </summary>
        public string SupTitle { get; set; }

        /// <summary>
        /// 显示类别列表
        /// </summary>
        public bool ShowClassList { get; set; }
        /// <summary>
        /// Class list title, given by the caller only in the full constructor.
        /// </summary>
        public string ClassTitle { get; set; }
        
        /// <summary>
        /// 统计类型列表
        /// </summary>
        public string GroupTypeTitle { get; set; }
        /// <summary>
        /// 统计类型
        /// </summary>
        public bool ShowGroupType { get; set; }

        /// <summary>
        /// 显示开始时间
        /// </summary>
        public bool ShowStartDate { get; set; }
        /// <summary>
        /// Start date title, given by the caller only in the full constructor.
        /// </summary>
        public string StartDateTitle { get; set; }

        /// <summary> 
        /// 显示结束日期
        /// </summary>
        public bool ShowEndDate { get; set; }
        public string EndDateTitle { get; set; }
        /// <summary>
        /// 显示查询内容
        /// </summary>
        public bool ShowQueryContent { get; set; }
        /// <summary>
        /// Query content title, given by the caller only in the full constructor.
        /// </summary>
        public string QueryContentTitle { get; set; }

    }
 
    /// <summary>
    /// 图表类型
    /// </summary>
    public enum DataChartType
    {
        /// <summary>
        /// 默认
        /// </summary>
        默认 = 1,
        /// <summary>
        /// 饼图
        /// </summary>
        饼图 = 2,
        /// <summary>
        /// 折线图
        /// </summary>
        折线 = 3,
        /// <summary>
        /// 柱形图
        /// </summary>
        柱形 = 4,
      
    }
  
    /// <summary>
    /// 数据类型信息
    /// </summary>
    public class DataShowTypeInfoAttribute : Attribute
    {
        /// <summary>
        /// The chart type defaults to 默认, value 1, when the attribute is written with no argument.
        /// </summary>
        public DataShowTypeInfoAttribute(DataChartType chartType = DataChartType.默认)
        {
            this.ChartType = chartType;
        }

        /// <summary>
        /// 图形类型
        /// </summary>
        public DataChartType ChartType { get; set; }

    }

    /// <summary>
    /// 数据图表
    /// </summary>
    public class DataChartAttribute : Attribute
    {
        public DataChartAttribute(string xDataName, string xDataValue,string chartTitle, string dataTitle, string dataUnit)
        {
            // Null or empty arguments become the text "none", so properties set through this
            // constructor are never null or empty. Example: DataChart("", null, "t", "d", "u")
            // gives XDataName and XDataValue both "none".
            this.XDataName = (string.IsNullOrEmpty(xDataName) ? "none" : xDataName);
            this.XDataValue = (string.IsNullOrEmpty(xDataValue) ? "none" : xDataValue);
            this.ChartTitle = (string.IsNullOrEmpty(chartTitle) ? "none" : chartTitle);
            this.DataTitle = (string.IsNullOrEmpty(dataTitle) ? "none" : dataTitle);
            this.DataUnit = (string.IsNullOrEmpty(dataUnit) ? "none" : dataUnit);
        }

        /// <summary>
        /// 标题 
        /// </summary>
        public string ChartTitle { get; set; }
        /// <summary>
        /// 数据名称
        /// </summary>
        public string DataTitle { get; set; }
        /// <summary>
        /// X轴名称
        /// </summary>
        public string XDataName { get; set; }
        /// <summary>
        /// X轴的值
        /// </summary>
        public string XDataValue { get; set; }
        /// <summary>
        /// 数据单位
        /// </summary>
        public string DataUnit { get; set; }
    }


    /// <summary>
    /// The four SQL item types share the same Content, Name, Remark and version members but are
    /// separate types, so DbUpdateInstance keeps each kind in its own list.
    /// </summary>
    [Serializable]
    public class SqlProc
    {

        public string Content { get; set; }
        public string Name { get; set; }
        public string Remark { get; set; }
        /// <summary>Version it brings; LocalDbUpdator runs items in this order and saves the highest.</summary>
        public int version { get; set; }
    }
    [Serializable]
    public class SqlFunction
    {

        public string Content { get; set; }
        public string Name { get; set; }
        public string Remark { get; set; }
        /// <summary>Version it brings; LocalDbUpdator runs items in this order and saves the highest.</summary>
        public int version { get; set; }
    }
    [Serializable]
    public class SqlView
    {

        public string Content { get; set; }
        public string Name { get; set; }

        public string Remark { get; set; }
        /// <summary>Version it brings; LocalDbUpdator runs items in this order and saves the highest.</summary>
        public int version { get; set; }
    }
    [Serializable]
    public class SqlUpdateCollection
    {

        public string Content { get; set; }
        public string Name { get; set; }
        public string Remark { get; set; }
        /// <summary>Version it brings; LocalDbUpdator runs items in this order and saves the highest.</summary>
        public int version { get; set; }
    }

    /// <summary>
    /// Holds one list per SQL item kind, each created empty on construction, so the Set and Get
    /// methods start with non-null lists.
    /// </summary>
    [Serializable]
    public class DbUpdateInstance
    {
        /// <summary>
        /// Private lists, reachable from outside only through the Set and Get methods. The Get
        /// methods hand out the list objects themselves.
        /// </summary>
        List<SqlProc> Procs = new List<SqlProc>();
        List<SqlFunction> Funcs = new List<SqlFunction>();
        List<SqlView> Views = new List<SqlView>();
        List<SqlUpdateCollection> SqlUpdateCollections = new List<SqlUpdateCollection>();
        public DbUpdateInstance()
        {

        }
        /// <summary>
        /// 设置存储过程
        /// </summary>
        /// <param name="proc"></param>
        public void SetProc(SqlProc proc)
        {
            // Appends in call order without checking for null or duplicates, so the list order is
            // the order in which items were added.
            Procs.Add(proc);
        }
        /// <summary>
        /// 获取存储过程列表
        /// </summary>
        public virtual List<SqlProc> GetProcs()
        {
            // Returns the live list, so a caller's Add or Remove changes this instance. The method
            // is virtual so a subclass can supply its own items, and ToDbUpdateInstance reads
            // through it.
            return Procs;
        }
        /// <summary>
        /// 设置函数
        /// </summary>
        /// <param name="func"></param>
        public void SetFunc(SqlFunction func)
        {
            Funcs.Add(func);
        }
        /// <summary>
        /// 获取函数列表
        /// </summary>
        public virtual List<SqlFunction> GetFunctions()
        {
            // Returns the live function list, as GetProcs does for procedures.
            return Funcs;
        }

        /// <summary>
        /// 设置视图
        /// </summary>
        /// <param name="view"></param>
        public void SetView(SqlView view)
        {
            Views.Add(view);
        }
        /// <summary>
        /// 获取视图列表
        /// </summary>
        public virtual List<SqlView> GetViews()
        {
            // Returns the live view list, as GetProcs does for procedures.
            return Views;
        }

        /// <summary>
        /// 设置SQL文集
        /// </summary>
        /// <param name="updateCollection"></param>
        public void SetUpdateCollection(SqlUpdateCollection updateCollection)
        {
            SqlUpdateCollections.Add(updateCollection);
        }
        /// <summary>
        /// 获取SQL文集列表
        /// </summary>
        public virtual List<SqlUpdateCollection> GetSqlUpdateCollections()
        {
            // Returns the live update collection list, as GetProcs does for procedures.
            return SqlUpdateCollections;
        }

        /// <summary>
        /// 转化为DbUpdateInstance
        /// </summary>
        public DbUpdateInstance ToDbUpdateInstance()
        {
            // Builds a plain DbUpdateInstance whose four lists are whatever the virtual getters
            // return. On the base class these are the same list objects, so the new instance
            // shares them with this one. With a subclass that overrides the getters, its items end
            // up in a base-type instance. The object initializer may set the private fields
            // because it runs inside the class.
            return new DbUpdateInstance() { Funcs = this.GetFunctions(), Procs = this.GetProcs(), Views = this.GetViews(),SqlUpdateCollections=this.GetSqlUpdateCollections() };
        }
    }
}
