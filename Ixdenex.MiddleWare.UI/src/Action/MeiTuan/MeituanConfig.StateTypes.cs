using Ixdenex.MiddleWare.Models;
using Ixdenex.TOBPService.Client.Abstracts.Models;
using System;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.MeiTuan
{
    public partial class MeituanConfig : UserControl
    {
        /// <summary>
        /// Holds the monitoring state for one store binding: start and stop flags, the bound store,
        /// whether matching is running, and the last fetched page of marketplace items.
        /// </summary>
        class MonitorInfo
        {
            /// <summary>
            /// 开始监视标志
            /// </summary>
            public bool MonitorFlag { get; set; }
            /// <summary>
            /// 停止监视线程
            /// </summary>
            public bool Stop { get; set; }
            /// <summary>
            /// 当前网店信息
            /// </summary>
            public BranchBindInfo CurrentBranch { get; set; }

            /// <summary>
            /// 是否正在匹配中
            /// </summary>
            public bool InMatchFlag { get; set; }

            /// <summary>
            /// 最后拉取的分类对应商品
            /// </summary>
            private volatile ItemMatchInfo itemMatch;
            /// <summary>
            /// 最后拉取的分类对应商品
            /// </summary>
            public ItemMatchInfo ItemMatch { get { return (ItemMatchInfo)this.itemMatch; } }

            /// <summary>
            /// 匹配锁
            /// </summary>
            public readonly object MatchLocker;

            // The names the view's other pieces read and set; each stands for the member above that
            // holds the same state, so a value set under one name is read under the other.
            public bool Stopped { get { return Stop; } set { Stop = value; } }
            public bool NeedRefresh { get { return MonitorFlag; } }
            public BranchBindInfo OnlineBranch { get { return CurrentBranch; } set { CurrentBranch = value; } }
            public bool IsMatching { get { return InMatchFlag; } set { InMatchFlag = value; } }
            public ItemMatchInfo Paging { get { return ItemMatch; } }
            public int PageIndex { get { return ItemMatch.PageIndex; } }
            public int PageCount { get { return ItemMatch.PageCount; } }
            /// <summary>
            /// The bound branch's code and branch list (JSON), from the current branch.
            /// </summary>
            public string BranchCode { get { return CurrentBranch == null ? null : CurrentBranch.BranchNo; } }
            public string BranchInfoList { get { return CurrentBranch == null || CurrentBranch.BranchInfo == null ? null : Newtonsoft.Json.JsonConvert.SerializeObject(new[] { CurrentBranch.BranchInfo }); } }
            /// <summary>The bound branch as the pager reads it (Current).</summary>
            public BindingSource BranchSource
            {
                get { return new BindingSource() { DataSource = new TOBPBranchInfo[] { CurrentBranch == null ? null : CurrentBranch.BranchInfo } }; }
            }
            public bool IsSyncing { get; set; }
            public bool IsSKUMatching { get; set; }
            /// <summary>
            /// The sync state last shown; a new object means a change that the monitor shows at once.
            /// </summary>
            public MonitorStatus Status { get; set; } = new MonitorStatus();

            public MonitorInfo()
            {
                // ItemMatch is never null after construction, so readers can test
                // ItemMatch.IsEmpty without a null check.
                this.itemMatch = new ItemMatchInfo();
                // One lock object per instance, readonly so every caller locks the same object for
                // the life of this MonitorInfo.
                this.MatchLocker = new object();
            }
        }
        class BranchBindInfo
        {
            /// <summary>
            /// 门店NO
            /// </summary>
            public string BranchNo { get; set; }
            /// <summary>
            /// 门店名称
            /// </summary>
            public string BranchName { get; set; }

            public object Tag { get; set; }

            public TOBPBranchInfo BranchInfo { get; set; }

            public BranchBindInfo()
            {
            }

            public BranchBindInfo(TOBPBranchInfo branch)
            {
                BranchInfo = branch;
                BranchNo = branch.branch_no;
                BranchName = branch.branch_name;
            }

            /// <summary>Shown and selected in the branch list (DisplayMember/ValueMember).</summary>
            public string user_branch { get { return BranchName; } }
            public string pid { get { return BranchNo; } }

            public string GetMtShopCode() { return BranchNo; }

            public TOBPBranchInfo GetOnlineBranch() { return BranchInfo; }
        }

        class ItemMatchInfo
        {
            /// <summary>
            /// 当前商品集合
            /// </summary>
            public DisplaySku[] CurrentData { get; private set; }

            /// <summary>
            /// 当前页码
            /// </summary>
            public int PageIndex { get; private set; }

            /// <summary>
            /// 总页数
            /// </summary>
            public int PageCount { get; private set; }

            public ItemMatchInfo()
            {
                // A new instance starts empty, with page index 0, page count 0 and no data.
                this.SetEmpty();
            }

            public bool IsLoading { get; set; }
            public int TotalPage { get { return PageCount; } }

            public void SetPage(DisplaySku[] data, int pageIndex, int pageCount)
            {
                UpdateData(data, pageIndex, pageCount);
            }

            public void SetEmpty()
            {
                this.PageCount = 0;
                this.PageIndex = 0;
                this.CurrentData = null;
            }
            /// <summary>
            /// 更新匹配信息
            /// </summary>
            /// <param name="data">列表数据</param>
            /// <param name="pageIndex">当前页码</param>
            /// <param name="pageCount">总页数</param>
            public void UpdateData(DisplaySku[] data, int pageIndex, int pageCount)
            {
                this.CurrentData = data;
                this.PageIndex = pageIndex;
                this.PageCount = pageCount;
            }

            public bool IsEmpty
            {
                // Emptiness is judged only by CurrentData being null, so a page with a zero-length
                // array still counts as loaded; SetEmpty is the only way back to the empty state.
                get { return this.CurrentData == null; }
            }
        }

        class MonitorStatus
        {
            public TOBPBranchInfo Branch { get; set; }
        }

        /// <summary>
        /// What the monitor thread hands to the UI thread: the view and the status it last showed.
        /// </summary>
        class StatusRefreshContext
        {
            public MeituanConfig owner;
            public MonitorStatus prev;

            public void Refresh()
            {
                owner.RunMonitorTaskForCurrentBranch();
            }
        }

        /// <summary>
        /// The price sync the view runs through its host form: one request for the branch, as the
        /// stock sync sends its own.
        /// </summary>
        class background
        {
            public string branch_no { get; set; }

            public void background_click(object sender, EventArgs e)
            {
                try
                {
                    WebApiHand.PostWebApi(GlobalHelper._Global._MiddleWareArgs.WebApiUrl, "TOBPSyncPrice", branch_no);
                    UIHelper.ShowAppMsg("已成功发出指令。");
                }
                catch (Exception ex)
                {
                    UIHelper.ShowAppErr(ex);
                }
            }
        }

        class DisplaySku
        {
            public string sku_code { get; set; }

            public string spu_code { get; set; }

            public string cat_code { get; set; }

            public string cat_name { get; set; }

            public string item_name { get; set; }

            public string upc { get; set; }

            public string spec { get; set; }

            public decimal? price { get; set; }

            public string unit { get; set; }

            public string batch_no { get; set; }

            /// <summary>The match the staff enter: own code, its item and the platform store.</summary>
            public string own_code { get; set; }
            public string item_id { get; set; }
            public string user_item_name { get; set; }
            public string branch_no { get; set; }

            /// <summary>
            /// The record this display row was built from, so the row can be traced back to it.
            /// </summary>
            public TOBPTempSku source { get; set; }
        }
    }
}
