using System;
using Ixdenex.ZenbeRia.SystemModels;
namespace Ixdenex.ZenbeRia.Abstracts.System
{
    #region 菜单定义
    /// <summary>
    /// 系统菜单枚举
    /// </summary>
    public enum ModuleId
    {
        /// <summary>
        /// 无效的ID
        /// </summary>
        None = 1000,
        /// <summary>
        /// 商品信息
        /// </summary>
        [Module("商品信息")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Chain | ZenbeRiaEdition.RalroTra)]
        BasicInfo = 1001,
        /// <summary>
        /// 采购单据
        /// </summary>
        [Module("采购")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Chain)]
        Purchase = 1002,
        /// <summary>
        /// 采购报表
        /// </summary>
        [Module("采购报表")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Chain)]
        PurchaseReport = 1003,
        /// <summary>
        /// 零售查询
        /// </summary>
        [Module("零售查询")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Chain | ZenbeRiaEdition.RalroTra)]
        Retail = 1004,
        /// <summary>
        /// 库存
        /// </summary>
        [Module("库存")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Chain | ZenbeRiaEdition.RalroTra)]
        Inventory = 1005,
        /// <summary>
        /// 会员查询
        /// </summary>
        [Module("会员查询")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.RalroTra)]
        Vip = 1006,
        /// <summary>
        /// 统计分析
        /// </summary>
        [Module("统计分析")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Chain | ZenbeRiaEdition.RalroTra)]
        Statistics = 1007,

        /// <summary>
        /// 批发业务
        /// </summary>
        [Module("批发管理")]
        [Edition(ZenbeRiaEdition.SingleStore)]
        Wholesale = 1008,
        /// <summary>
        /// 财务管理
        /// </summary>
        [Module("财务管理")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Chain)]
        Finance = 1009,
        /// <summary>
        /// 系统管理
        /// </summary>
        [Module("系统管理")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Chain | ZenbeRiaEdition.RalroTra)]
        System = 1010,
        /// <summary>
        /// Pos管理
        /// </summary>
        [Module("Pos管理")]
        [Edition(ZenbeRiaEdition.Pos)]
        Pos = 1011,

        /// <summary>
        /// 首页权限
        /// </summary>
        [Module("首页权限")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Plcc | ZenbeRiaEdition.RalroTra | ZenbeRiaEdition.CyleZaSystemAdmin)]
        IndexAuth = 9000
    }
    #endregion

    #region 功能定义
    /// <summary>
    /// 功能ID
    /// </summary>
    public enum FunctionId
    {
        /// <summary>
        /// 商品资料管理
        /// </summary>
        [Function(ModuleId.BasicInfo, "商品新增", Icon = "icon-shangpindangan", ImageColor = "green", Href = "basic/itemEdit.html?action=create")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Chain | ZenbeRiaEdition.RalroTra)]
        [Button(ZenbeRiaButton.Create | ZenbeRiaButton.Edit | ZenbeRiaButton.Save | ZenbeRiaButton.Delete | ZenbeRiaButton.Show)]
        ItemCreate = 1,
        /// <summary>
        /// 商品编辑
        /// </summary>
        [Function(ModuleId.BasicInfo, "商品编辑", Href = "basic/itemEdit.html?action=edit", Icon = "icon-pandianlurudan", ImageColor = "green")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Chain | ZenbeRiaEdition.RalroTra)]
        [Button(ZenbeRiaButton.Create | ZenbeRiaButton.Edit | ZenbeRiaButton.Save | ZenbeRiaButton.Delete | ZenbeRiaButton.Show)]
        ItemEdit,

        /// <summary>
        /// 价签打印
        /// </summary>
        [Function(ModuleId.BasicInfo, "价签打印", Icon = "icon-shangpindangan", ImageColor = "darkgreen", Href = "basic/printPriceTag.html")]
        [Edition(ZenbeRiaEdition.SingleStore)]
        [Button(ZenbeRiaButton.Create | ZenbeRiaButton.Edit | ZenbeRiaButton.Save | ZenbeRiaButton.Delete | ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        PrintPriceTag = 5,
        /// <summary>
        /// 折码管理
        /// </summary>
        [Function(ModuleId.BasicInfo, "折扣码",Icon = "icon-shangpindangan", ImageColor = "green", Href = "basic/discountCode.html")]
        [Edition(ZenbeRiaEdition.SingleStore)]
        [Button(ZenbeRiaButton.Create | ZenbeRiaButton.Edit | ZenbeRiaButton.Save | ZenbeRiaButton.Delete | ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        DiscountCode = 12,
        /// <summary>
        /// 商品查询
        /// </summary>
        [Function(ModuleId.BasicInfo, "商品查询", Href = "selectors/itemSelector.html?func=1", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Chain | ZenbeRiaEdition.RalroTra)]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        ItemQuery = 50,

        /// <summary>
        /// 采购订单
        /// </summary>
        [Function(ModuleId.Purchase, "采购订单", Href = "purchase/cgdd.html", Icon = "icon-mendiantuihuoshenqingdan", ImageColor = "darkgreen")]
        [Button(ZenbeRiaButton.Create | ZenbeRiaButton.Edit | ZenbeRiaButton.Save | ZenbeRiaButton.Delete | ZenbeRiaButton.Verify | ZenbeRiaButton.CanceledVerify | ZenbeRiaButton.Query | ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Chain )]
        PurchaseOrder = 100,
        /// <summary>
        /// 采购入库单
        /// </summary>
        [Function(ModuleId.Purchase, "进货入库单", Href = "purchase/cgrk.html", Icon = "icon-caiwushezhi", ImageColor = "darkgreen")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Chain)]
        [Button(ZenbeRiaButton.Create | ZenbeRiaButton.Edit | ZenbeRiaButton.Save | ZenbeRiaButton.Delete | ZenbeRiaButton.Verify | ZenbeRiaButton.CanceledVerify | ZenbeRiaButton.Query | ZenbeRiaButton.Show)]
        PurchaseEntry = 101,

        /// <summary>
        /// 采购退货
        /// </summary>
        [Function(ModuleId.Purchase, "采购退货", Href = "purchase/cgth.html", Icon = "icon-shishoushifuchakuandan", ImageColor = "darkgreen")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Chain)]
        [Button(ZenbeRiaButton.Create | ZenbeRiaButton.Edit | ZenbeRiaButton.Save | ZenbeRiaButton.Delete | ZenbeRiaButton.Verify | ZenbeRiaButton.CanceledVerify | ZenbeRiaButton.Query | ZenbeRiaButton.Show)]
        PurchaseReturn = 103,

        /// <summary>
        /// 采购订单明细
        /// </summary>
        [Function(ModuleId.PurchaseReport, "采购订单明细", Href = "purchase/cgddmx.html", Icon = "icon-shangpindangan", ImageColor = "darkgreen")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Chain)]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Show)]
        PurchaseOrderDetails = 150,
        /// <summary>
        /// 采购订单汇总
        /// </summary>
        [Function(ModuleId.PurchaseReport, "采购订单汇总", Href = "purchase/cgddhz.html", Icon = "icon-shangpindangan", ImageColor = "darkgreen")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Chain)]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Show)]
        PurchaserOrderSummary = 151,
        /// <summary>
        /// 进货入库明细
        /// </summary>
        [Function(ModuleId.PurchaseReport, "采购入库明细", Href = "purchase/cgrkmx.html", Icon = "icon-shangpindangan", ImageColor = "darkgreen")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Chain)]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Show)]
        PurchaseEntryDetails = 153,
        /// <summary>
        /// 进货入库汇总
        /// </summary>
        [Function(ModuleId.PurchaseReport, "采购入库汇总", Href = "purchase/cgrkhz.html", Icon = "icon-shangpindangan", ImageColor = "darkgreen")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Chain)]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Show)]
        PurchaseEntrySummary = 154,
        /// <summary>
        /// 门店采购
        /// </summary>
        [Function(ModuleId.Purchase, "门店采购", Href = "purchase/eshopcart.html", Icon = "icon-mendiantuihuoshenqingdan", ImageColor = "darkgreen")]
        [Edition(ZenbeRiaEdition.SingleStore)]
        [Button(ZenbeRiaButton.Create | ZenbeRiaButton.Edit | ZenbeRiaButton.Save | ZenbeRiaButton.Delete | ZenbeRiaButton.Verify | ZenbeRiaButton.CanceledVerify | ZenbeRiaButton.Query | ZenbeRiaButton.Show)]
        ShopPurchaseOrder = 160,
        /// <summary>
        /// 商品销售汇总
        /// </summary>
        [Function(ModuleId.Retail, "商品销售汇总", Href = "retail/retailsummarybyitem.html", Icon = "icon-puweidangan", ImageColor = "green")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Chain | ZenbeRiaEdition.RalroTra)]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        RetailSummaryByItem = 451,
        /// <summary>
        /// 门店收银汇总
        /// </summary>
        [Function(ModuleId.Retail, "门店收银汇总", Href = "retail/shopcashiersummary.html", Icon = "icon-chuzhikapiliangzhika", ImageColor = "green")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Chain | ZenbeRiaEdition.RalroTra)]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        ShopCashierSummary = 456,
        /// <summary>
        /// 收银员汇总
        /// </summary>
        [Function(ModuleId.Retail, "收银员查询", Href = "retail/cashiersummary.html", Icon = "icon-pifaxiaoshouduogongnengchaxun", ImageColor = "green")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.RalroTra)]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        RetailSummaryByCashier = 454,
        /// <summary>
        /// 销售流水
        /// </summary>
        [Function(ModuleId.Retail, "收银销售流水 ", Href = "retail/trademasterquery.html", Icon = "icon-mendianyaohuodan", ImageColor = "green")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.RalroTra)]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        TradeMasterQuery = 457,
        /// <summary>
        /// 类别零售汇总
        /// </summary>
        [Function(ModuleId.Retail, "类别零售汇总", Href = "inventory/categoryRetail.html", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.RalroTra)]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        RetailSummaryByClass = 460,
        /// <summary>
        /// 收银员异常
        /// </summary>
        [Function(ModuleId.Retail, "收银员异常报警 ", Href = "retail/saleabnormal.html", Icon = "icon-shouyinyuanyichangbaojing", ImageColor = "green")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.RalroTra)]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        SaleAbnormal = 472,

        /// <summary>
        /// 商品库存汇总
        /// </summary>
        [Function(ModuleId.Inventory, "商品库存汇总", Href = "inventory/inventorysumarybyitem.html", Icon = "icon-jieyuzhangkuan", ImageColor = "green")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Chain | ZenbeRiaEdition.RalroTra)]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        InventorySummaryByItem = 250,
        /// <summary>
        /// 商品出入库汇总
        /// </summary>
        [Function(ModuleId.Inventory, "商品出入库汇总", Href = "inventory/inoutsummary.html", Icon = "icon-kucunchaxun", ImageColor = "green")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Chain | ZenbeRiaEdition.RalroTra)]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        InoutSummaryByItem = 252,
        /// <summary>
        /// 仓库商品汇总
        /// </summary>
        [Function(ModuleId.Inventory, "仓库库存汇总", Href = "inventory/inventorysumarybyshop.html", Icon = "icon-tiaojiadan", ImageColor = "green")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Chain | ZenbeRiaEdition.RalroTra)]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        InventorySummaryByBranch = 251,
        /// <summary>
        /// 直接录入单
        /// </summary>
        [Function(ModuleId.Inventory, "盘点录入单", Href = "inventory/pdlrd.html", Icon = "icon-fapiaodengji", ImageColor = "green")]
        [Edition(ZenbeRiaEdition.SingleStore)]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        StockCheckInput = 202,
        /// <summary>
        /// 调拔单
        /// </summary>
        [Function(ModuleId.Inventory, "调拔单", Href = "inventory/movestock.html", Icon = "icon-fapiaodengji", ImageColor = "green")]
        [Edition(ZenbeRiaEdition.SingleStore)]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        StockTransfer = 2010,
        /// <summary>
        /// 通用采集
        /// </summary>
        [Function(ModuleId.Inventory, "通用采集", Href = "inventory/tycj.html", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.RalroTra)]
        [Button(ZenbeRiaButton.Create | ZenbeRiaButton.Edit | ZenbeRiaButton.Delete | ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        GenericCollection = 220,

        /// <summary>
        /// 批发报价单
        /// </summary>
        [Function(ModuleId.Wholesale, "报价单", Href = "retail/pfbj.html", Icon = "icon-shujurijie1", ImageColor = "green")]
        [Button(ZenbeRiaButton.Create | ZenbeRiaButton.Edit | ZenbeRiaButton.Save | ZenbeRiaButton.Delete | ZenbeRiaButton.Verify | ZenbeRiaButton.CanceledVerify | ZenbeRiaButton.Query | ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore)]
        QuotationForm = 299,
        /// <summary>
        /// 批发订货单
        /// </summary>
        [Function(ModuleId.Wholesale, "销售订单", Href = "retail/pfdd.html", Icon = "icon-shangpindanganshezhi", ImageColor = "green")]
        [Button(ZenbeRiaButton.Create | ZenbeRiaButton.Edit | ZenbeRiaButton.Save | ZenbeRiaButton.Delete | ZenbeRiaButton.Verify | ZenbeRiaButton.CanceledVerify | ZenbeRiaButton.Query | ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore)]
        SalesOrder = 300,

        /// <summary>
        /// 批发出库单
        /// </summary>
        [Function(ModuleId.Wholesale, "销售单", Href = "retail/salesdelivery.html", Icon = "icon-peisongyouhuifangan_1", ImageColor = "green")]
        [Button(ZenbeRiaButton.Create | ZenbeRiaButton.Edit | ZenbeRiaButton.Save | ZenbeRiaButton.Delete | ZenbeRiaButton.Verify | ZenbeRiaButton.CanceledVerify | ZenbeRiaButton.Query | ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore)]
        SalesDelivery = 301,
        /// <summary>
        /// 批发退货
        /// </summary>
        [Function(ModuleId.Wholesale, "销售退货单", Href = "retail/salesreturn.html", Icon = "icon-tuihuodan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Create | ZenbeRiaButton.Edit | ZenbeRiaButton.Save | ZenbeRiaButton.Delete | ZenbeRiaButton.Verify | ZenbeRiaButton.CanceledVerify | ZenbeRiaButton.Query | ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore)]
        SalesReturn = 302,
        /// <summary>
        /// 客户销售明细
        /// </summary>
        [Function(ModuleId.Wholesale, "客户销售明细", Href = "whole/custsaledetail.html", Icon = "icon-peisongyouhuifangan_1", ImageColor = "green")]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore)]
        WholeCusSaleDetails = 321,
        /// <summary>
        /// 客户退货明细
        /// </summary>
        [Function(ModuleId.Wholesale, "客户退货明细", Href = "whole/custreturndetail.html", Icon = "icon-tuihuodan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore)]
        WholeCusReturnDetails = 322,

        /// <summary>
        /// 应收帐款明细
        /// </summary>
        [Function(ModuleId.Finance, "应收帐款明细", Href = "financial/receivabledetail.html", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore)]
        ReceivableDetails = 551,
        /// <summary>
        /// 应付账款明细
        /// </summary>
        [Function(ModuleId.Finance, "应付账款明细", Href = "financial/payabledetail.html", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore| ZenbeRiaEdition.Chain)]
        PayableDetails = 552,
        /// <summary>
        /// 实收帐款明细
        /// </summary>
        [Function(ModuleId.Finance, "实收帐款明细", Href = "financial/receiveddetail.html", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore)]
        ReceivedDetails = 553,
        /// <summary>
        /// 实付帐款明细
        /// </summary>
        [Function(ModuleId.Finance, "实付帐款明细", Href = "financial/paiddetail.html", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore| ZenbeRiaEdition.Chain)]
        PaidDetails = 554,
        /// <summary>
        /// 供应商费用报表
        /// </summary>
        [Function(ModuleId.Finance, "供应商费用报表", Href = "financial/GysFeeReport.html", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore| ZenbeRiaEdition.Chain)]
        SupplyFee = 555,
        /// <summary>
        /// 客户费用报表
        /// </summary>
        [Function(ModuleId.Finance, "批发客户费用报表", Href = "financial/CustomerFeeReport.html", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore| ZenbeRiaEdition.Chain)]
        CustomerFee = 556,

        /// <summary>
        /// 会员列表
        /// </summary>
        [Function(ModuleId.Vip, "会员查询", Href = "vip/vipquery.html", Icon = "icon-huiyuanguanli1", ImageColor = "green")]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.RalroTra)]
        VipList = 650,
        /// <summary>
        /// 会员消费汇总
        /// </summary>
        [Function(ModuleId.Vip, "会员消费汇总", Href = "vip/vipconssumary.html", Icon = "icon-kucunchaxun", ImageColor = "green")]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.RalroTra)]
        VipConsumptionSummary=651,
        /// <summary>
        /// 会员消费明细
        /// </summary>
        [Function(ModuleId.Vip, "会员消费流水", Href = "vip/vipconsdetail.html", Icon = "icon-jieyuzhangkuan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.RalroTra)]
        VipConsumptionDetails = 652,
        /// <summary>
        /// 每日新增会员
        /// </summary>
        [Function(ModuleId.Vip, "每日新增会员", Href = "vip/dailynewvips.html", Icon = "icon-huiyuanleixing", ImageColor = "green")]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.RalroTra)]
        NewVipEveryday=653,
        /// <summary>
        /// 会员充值报表
        /// </summary>
        [Function(ModuleId.Vip, "会员充值报表", Href = "vip/savingcardcharge.html", Icon = "icon-feiyongleibie", ImageColor = "green")]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.RalroTra)]
        SavingcardChargeReport = 657,
        /// <summary>
        /// 会员电子券分析
        /// </summary>
        [Function(ModuleId.Vip, "会员电子券分析", Href = "vip/VipCouponAnalysis.html", Icon = "icon-jieyuzhangkuan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.RalroTra)]
        VipCouponAnalysis = 658,

        /// <summary>
        /// 门店商品销售统计
        /// </summary>
        [Function(ModuleId.Statistics, "销售统计汇总", Href = "statistics/possalesum.html", Icon = "icon-shishoushifuchakuandan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.RalroTra)]
        S_RetailSummary = 750,
        /// <summary>
        /// 商品销售排行
        /// </summary>
        [Function(ModuleId.Statistics, "商品销售排行", Href = "statistics/itemsaleranking.html", Icon = "icon-paihangfenxi", ImageColor = "green")]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.RalroTra)]
        S_RetailRankingByItem = 754,
        /// <summary>
        /// 门店按天录入客单量
        /// </summary>
        [Function(ModuleId.Statistics, "门店按天客单量", Href = "statistics/orderqtybyday.html", Icon = "icon-mendianpianqu", ImageColor = "green")]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.RalroTra)]
        S_BranchAVGByDay = 755,
        /// <summary>
        /// 毛利汇总查询
        /// </summary>
        [Function(ModuleId.Statistics, "毛利汇总", Href = "statistics/GrossProfitSummary.html", Icon = "icon-maolihuizongchaxun", ImageColor = "green")]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.RalroTra)]
        GrossProfitSummary = 758,
        /// <summary>
        /// 商品毛利查询
        /// </summary>
        [Function(ModuleId.Statistics, "商品毛利查询", Href = "statistics/ProductGrossSummaryByItem.html", Icon = "icon-gongyingshangdingjindan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.RalroTra)]
        ProductGrossSummaryByItem=759,
        /// <summary>
        /// 采购订单列表
        /// </summary>
        [Function(ModuleId.Statistics, "采购订单列表", Href = "statistics/PurchaseOrderListInfoReport.html", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Query | ZenbeRiaButton.Print | ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore| ZenbeRiaEdition.Chain | ZenbeRiaEdition.RalroTra)]
        PurchaseOrderListInfoReport = 760,

        //首页权限9001开始
        /// <summary>
        /// 首页显示或隐藏控制
        /// </summary>
        [Function(ModuleId.IndexAuth, "显示顶部收银面板", Href = "statistics/ProductGrossSummaryByItem.html",Icon = "icon-shangpindangan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Plcc | ZenbeRiaEdition.RalroTra)]
        showTop = 9001,
        /// <summary>
        /// 首页显示客单价 
        /// </summary>
        [Function(ModuleId.IndexAuth, "显示客单价", Href = "statistics/ProductGrossSummaryByItem.html", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Plcc | ZenbeRiaEdition.RalroTra)]
        showCustomerPrice = 9002,
        /// <summary>
        /// 首页显示退货金额
        /// </summary>
        [Function(ModuleId.IndexAuth, "显示退货金额", Href = "statistics/ProductGrossSummaryByItem.html", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Plcc | ZenbeRiaEdition.RalroTra)]
        showRetrunAmount = 9003,
        /// <summary>
        /// 首页显示退货笔数
        /// </summary>
        [Function(ModuleId.IndexAuth, "显示退货笔数", Href = "statistics/ProductGrossSummaryByItem.html", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Plcc | ZenbeRiaEdition.RalroTra)]
        showRetrunBills = 9004,
        /// <summary>
        /// 首页显示新增会员
        /// </summary>
        [Function(ModuleId.IndexAuth, "显示新增会员", Href = "statistics/ProductGrossSummaryByItem.html", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.RalroTra)]
        showNewMember = 9005,
        /// <summary>
        /// 首页显示充值金额
        /// </summary>
        [Function(ModuleId.IndexAuth, "显示充值金额", Href = "statistics/ProductGrossSummaryByItem.html", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.RalroTra)]
        showRechargeAmount = 9006,
        /// <summary>
        /// 首页显示收银员异常
        /// </summary>
        [Function(ModuleId.IndexAuth, "显示收银员异常", Href = "statistics/ProductGrossSummaryByItem.html", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Plcc | ZenbeRiaEdition.RalroTra)]
        showExcept = 9007,
        /// <summary>
        /// 首页显示收银图表
        /// </summary>
        [Function(ModuleId.IndexAuth, "显示收银图表", Href = "statistics/ProductGrossSummaryByItem.html", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Plcc | ZenbeRiaEdition.RalroTra)]
        showTradeTable = 9008,
        /// <summary>
        /// 首页显示批发图表
        /// </summary>
        [Function(ModuleId.IndexAuth, "显示批发图表", Href = "statistics/ProductGrossSummaryByItem.html", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Plcc | ZenbeRiaEdition.RalroTra)]
        showWhTable = 9009,
        /// <summary>
        /// 首页显示销售排行
        /// </summary>
        [Function(ModuleId.IndexAuth, "显示销售排行", Href = "statistics/ProductGrossSummaryByItem.html", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Plcc | ZenbeRiaEdition.RalroTra)]
        showItemClass = 9010,
        /// <summary>
        /// 首页显示收入统计 
        /// </summary>
        [Function(ModuleId.IndexAuth, "显示收入统计", Href = "statistics/ProductGrossSummaryByItem.html", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Plcc | ZenbeRiaEdition.RalroTra)]
        showIncomeCount = 9011,
        /// <summary>
        /// 首页显示销售毛利排行
        /// </summary>
        [Function(ModuleId.IndexAuth, "显示销售毛利排行", Href = "statistics/ProductGrossSummaryByItem.html", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Plcc | ZenbeRiaEdition.RalroTra)]
        showGrossProfitRanking = 9012,
        /// <summary>
        /// 首页显示批发销售排行
        /// </summary>
        [Function(ModuleId.IndexAuth, "显示批发销售排行", Href = "statistics/ProductGrossSummaryByItem.html", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Plcc | ZenbeRiaEdition.RalroTra)]
        showWholesaleItemClass = 9013,
        /// <summary>
        /// 首页显示批发销售毛利排行
        /// </summary>
        [Function(ModuleId.IndexAuth, "显示批发销售毛利排行", Href = "statistics/ProductGrossSummaryByItem.html", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.SingleStore | ZenbeRiaEdition.Plcc | ZenbeRiaEdition.RalroTra)]
        showWholesaleGrossProfitRanking = 9014,
        /// <summary>
        /// 首页显示今日送货金额
        /// </summary>
        [Function(ModuleId.IndexAuth, "今日送货金额", Href = "", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.CyleZaSystemAdmin)]
        TodayDeliveryAmount = 9015,
        /// <summary>
        /// 首页显示送货单数
        /// </summary>
        [Function(ModuleId.IndexAuth, "送货单数", Href = "", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.CyleZaSystemAdmin)]
        amountDeNumberOfDelivery = 9016,
        /// <summary>
        /// 首页显示商品均价
        /// </summary>
        [Function(ModuleId.IndexAuth, "商品均价", Href = "", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.CyleZaSystemAdmin)]
        amountAverageProductPrice = 9017,
        /// <summary>
        /// 首页显示新增商品
        /// </summary>
        [Function(ModuleId.IndexAuth, "新增商品", Href = "", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.CyleZaSystemAdmin)]
        amountNewProducts = 9018,
        /// <summary>
        /// 新商品贡献
        /// </summary>
        [Function(ModuleId.IndexAuth, "新商品贡献", Href = "", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.CyleZaSystemAdmin)]
        amountNewProductContribution = 9019,
        /// <summary>
        /// 7天销售统计
        /// </summary>
        [Function(ModuleId.IndexAuth, "7天销售统计", Href = "", Icon = "icon-shangpindangan", ImageColor = "green")]
        [Button(ZenbeRiaButton.Show)]
        [Edition(ZenbeRiaEdition.CyleZaSystemAdmin)]
        amountSevenDaySalesStatistics = 9020,
        //首页权限结束


        /// <summary>
        /// 门店退出POS按钮
        /// </summary>
        [Function(ModuleId.Pos, "取消", Href = "statistics/possalesum.html", Icon = "icon-shishoushifuchakuandan", ImageColor = "green")]
        [Edition(ZenbeRiaEdition.Pos)]
        Cancel = 801,
    }
    /// <summary>
    /// 功能类型
    /// </summary>
    public enum FunctionType
    {
        /// <summary>
        /// 普通功能
        /// </summary>
        Normal = 0,
        /// <summary>
        /// 对象,权限授权时，设置此菜单权限后，忽略其他类型的权限授权
        /// </summary>
        Object = 1,
        /// <summary>
        /// 单据新增，权限授权中，不需要手动授权编辑权限，自动跟随新增权限，权限授权时，设置此菜单权限后，忽略其他类型的权限授权
        /// </summary>
        Bill = 2,
        /// <summary>
        /// 统计报表
        /// </summary>
        Report = 3,
        /// <summary>
        /// 单据报表
        /// </summary>
        BillReport = 4,
    }
    #endregion
}
