using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Ixdenex.TOBPService.Client.Abstracts;
using Ixdenex.TOBPService.Client.Abstracts.Models;
using Ixdenex.TOBPService.Client;
using Tiger.Utility;
using Ixdenex.Global;

namespace Ixdenex.MiddleWare.UI.Action.JingDong
{
    public partial class JingDongConfig : UserControl
    {
        private partial class MonitorInfo
        {
            public MonitorInfo()
            {
                // The field is assigned before SetEmpty runs, so ItemMatch is already non-null
                // while SetEmpty executes.
                itemMatch = new ItemMatchInfo();
                // Created once and readonly, so every caller that locks on MatchLocker shares the
                // same monitor object.
                MatchLocker = new object();
                this.SetEmpty();
            }

            /// <summary>
            /// 监控开关
            /// </summary>
            public bool MonitorFlag { get; set; }

            public bool Stop { get; set; }

            public BranchBindInfo CurrentBranch { get; set; }

            public readonly object MatchLocker;

            public bool InMatchFlag { get; set; }


            #region 匹配信息

            private object itemMatch;

            /// <summary>
            /// The backing field is only assigned in the constructor, so this never returns null
            /// and the cast cannot fail.
            /// </summary>
            public ItemMatchInfo ItemMatch
            {
                get
                {
                    return (ItemMatchInfo)itemMatch;
                }
            }

            #endregion
        }

        private class BranchBindInfo
        {
            /// <summary>
            /// Name and number start as empty strings rather than null. BranchInfo and Tag stay
            /// null until a branch is bound.
            /// </summary>
            public BranchBindInfo()
            {
                this.BranchNo = string.Empty;
                this.BranchName = string.Empty;
                this.BranchInfo = null;
            }
            public string BranchNo { get; set; }
            public string BranchName { get; set; }
            public object Tag { get; set; }
            public TOBPBranchInfo BranchInfo { get; set; }

            /// <summary>
            /// One bound branch as the branch list gives it (JingDongDbProvider.GetJingDongBranches).
            /// </summary>
            public BranchBindInfo(TOBPBranchInfo branch) : this()
            {
                this.BranchNo = branch.branch_no;
                this.BranchName = branch.branch_name;
                this.BranchInfo = branch;
            }

            /// <summary>The branch list's value member.</summary>
            public string branch_id { get { return BranchNo; } }

            /// <summary>The branch list's display member.</summary>
            public string DisplayName { get { return BranchNo + " " + BranchName; } }

            /// <summary>The branch as last read back from the database.</summary>
            public TOBPBranchInfo TOBPBranch { get { return BranchInfo; } }

            public void SetTOBPBranch(TOBPBranchInfo branch)
            {
                this.BranchInfo = branch;
            }
        }

        /// <summary>
        /// Holds one loaded page of matching results together with its paging position.
        /// </summary>
        private class ItemMatchInfo
        {
            public ItemMatchInfo()
            {
                this.SetEmpty();
            }

            /// <summary>
            /// Zero index and zero count together mean no page has been loaded.
            /// </summary>
            public void SetEmpty()
            {
                this.CurrentData = null;
                this.PageIndex = 0;
                this.PageCount = 0;
            }

            /// <summary>
            /// Data, index and count are replaced together so they always describe the same page.
            /// The values are stored without range checks.
            /// </summary>
            public void UpdateData(DisplaySku[] data, int pageIndex, int pageCount)
            {
                this.CurrentData = data;
                this.PageIndex = pageIndex;
                this.PageCount = pageCount;
            }

            /// <summary>
            /// Only null counts as empty. An empty array returned for a page still counts as loaded
            /// data.
            /// </summary>
            public bool IsEmpty
            {
                get
                {
                    return this.CurrentData == null;
                }
            }

            public DisplaySku[] CurrentData { get; private set; }

            public int PageIndex { get; private set; }

            public int PageCount { get; private set; }

            /// <summary>
            /// The page size ShowNotMatchedItems asks the provider for.
            /// </summary>
            private const int PageSize = 20;

            /// <summary>
            /// Stores a loaded page given the total number of records; the page count is rounded
            /// up (45 records give 3 pages).
            /// </summary>
            public void Update(DisplaySku[] data, int pageIndex, int recordCount)
            {
                this.UpdateData(data, pageIndex, (recordCount + PageSize - 1) / PageSize);
            }

            /// <summary>Set while a page is being loaded, so paging clicks wait for it.</summary>
            public bool IsBusy { get; set; }

            /// <summary>The index of the loaded page.</summary>
            public int MinPageIndex { get { return PageIndex; } }

            /// <summary>The number of pages (one past the last index).</summary>
            public int MaxPageIndex { get { return PageCount; } }
        }

        /// <summary>
        /// Every text field defaults to an empty string, so display code never sees null text. A
        /// null price means no price, and source stays null until a marketplace SKU is attached.
        /// </summary>
        private class DisplaySku
        {
            public DisplaySku()
            {
                this.sku_code = string.Empty;
                this.local_sku_code = string.Empty;
                this.spu_code = string.Empty;
                this.cat_code = string.Empty;
                this.cat_name = string.Empty;
                this.item_name = string.Empty;
                this.upc = string.Empty;
                this.spec = string.Empty;
                this.price = null;
                this.unit = string.Empty;
                this.batch_no = string.Empty;
                this.source = null;
            }
            /// <summary>
            /// sku原始编码
            /// </summary>
            public string sku_code { get; set; }
            /// <summary>
            /// sku展示编码
            /// </summary>
            public string local_sku_code { get; set; }
            /// <summary>
            /// spu编码
            /// </summary>
            public string spu_code { get; set; }
            /// <summary>
            /// 分类编码
            /// </summary>
            public string cat_code { get; set; }
            /// <summary>
            /// 分类名称
            /// </summary>
            public string cat_name { get; set; }
            /// <summary>
            /// 商品名称
            /// </summary>
            public string item_name { get; set; }
            /// <summary>
            /// 条码
            /// </summary>
            public string upc { get; set; }
            /// <summary>
            /// 规格
            /// </summary>
            public string spec { get; set; }
            /// <summary>
            /// 价格
            /// </summary>
            public decimal? price { get; set; }
            /// <summary>
            /// 单位
            /// </summary>
            public string unit { get; set; }
            /// <summary>
            /// 批次号
            /// </summary>
            public string batch_no { get; set; }
            /// <summary>
            /// 源
            /// </summary>
            public TOBPTempSku source { get; set; }

            /// <summary>
            /// Flattens one pending record into a display row (SPU fields from sku.SPU).
            /// </summary>
            public DisplaySku(TOBPTempSku sku) : this()
            {
                this.sku_code = sku.sku_code;
                this.local_sku_code = sku.local_sku_code;
                this.spu_code = sku.SPU.spu_code;
                this.cat_code = sku.SPU.cat_code;
                this.cat_name = sku.SPU.cat_name;
                this.item_name = sku.SPU.item_name;
                this.upc = sku.upc;
                this.spec = sku.spec;
                this.unit = sku.unit;
                this.source = sku;
                this.batch_no = sku.batch_no;
                this.price = sku.price;
            }

            /// <summary>The store's own item code typed in to match this SKU.</summary>
            public string lastsTOBPSkuNo { get; set; }

            /// <summary>The platform's SKU code.</summary>
            public string OutSkuNo { get { return sku_code; } }

            /// <summary>The SKU code the platform shows for the store.</summary>
            public string OuterSkuId { get { return local_sku_code; } }

            /// <summary>The platform account (tenant) the SKU belongs to.</summary>
            public string UserNo { get { return source == null ? null : source.tenant_id; } }
        }
    }
}
