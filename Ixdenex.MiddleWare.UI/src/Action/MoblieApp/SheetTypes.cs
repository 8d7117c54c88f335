using System;
namespace Ixdenex.MiddleWare.UI.Action.MoblieApp
{
    /// <summary>
    /// 枚举：单据相关词典
    /// </summary>
    [Flags]
    public enum SheetTypes
    {
        /// <summary>
        /// 盘点单
        /// </summary>
        PD = 1,
        /// <summary>
        /// 采购单
        /// </summary>
        CG = 2,
        /// <summary>
        /// 订单
        /// </summary>
        XD = 4,
        /// <summary>
        /// 销售单
        /// </summary>
        XS = 8,
        /// <summary>
        /// 调拨单
        /// </summary>
        TY = 16,
        /// <summary>
        /// POS单
        /// </summary>
        POS = 32,
        /// <summary>
        /// 中间盘点单
        /// </summary>
        SS = 64,
        /// <summary>
        /// POS单(按挂单时间查询)
        /// </summary>
        POSGD = 128,
        /// <summary>
        /// 出入库单
        /// </summary>
        RI = 256,
        /// <summary>
        /// 采购退货单
        /// </summary>
        CGTH = 512,
        /// <summary>
        /// 进销
        /// </summary>
        IO = 1024,
        /// <summary>
        /// 进货报表
        /// </summary>
        PO = 2048,
        /// <summary>
        /// 门店调价
        /// </summary>
        CS_DayPrice = 4096,
        /// <summary>
        /// 门店销售
        /// </summary>
        CS_PosSale = 8192,
        /// <summary>
        /// 要货单
        /// </summary>
        CS_RequestDetail = 16384,
        /// <summary>
        /// 配货批发单
        /// </summary>
        CS_RequestDetailModel = 32768,
        /// <summary>
        /// 门店销售退货
        /// </summary>
        CS_PosReturn = 65536,
        /// <summary>
        /// 门店盘点
        /// </summary>
        CS_StockCheck = 131072,
        /// <summary>
        /// 应付单
        /// </summary>
        AP = 262144,
        
    }
}
