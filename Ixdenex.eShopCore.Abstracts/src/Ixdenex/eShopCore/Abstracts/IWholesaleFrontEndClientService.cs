using System.Collections.Generic;
using System.Threading.Tasks;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.Domain;
using Ixdenex.eShopCore.CommModels.Domain.Price;
using Ixdenex.eShopCore.CommModels.Domain.WholeOrder;

namespace Ixdenex.eShopCore.Abstracts
{
    /// <summary>
    /// Wholesale part of the front-end contract, covering orders, settlement bills and customer
    /// account balances. IEShopFrontEndClientService extends it.
    /// </summary>
    public interface IWholesaleFrontEndClientService
    {
        #region 批发订单

        /// <summary>
        /// 获取批发单
        /// </summary>
        /// <param name="session">会话</param>
        /// <param name="parameter">查询参数</param>
        /// <returns></returns>
        Task<ShopCorePageResponse<WholesaleOrderResponse>> GetWholesaleOrderList(FrontEndSession session, WholesaleOrderQueryRequest parameter);


        /// <summary>
        /// 查询批发单详情
        /// </summary>
        /// <param name="session">会话</param>
        /// <param name="saleOrderNo">查询参数</param>
        /// <returns></returns>
        Task<ShopCoreResponse<WholesaleOrderResponse>> GetWholesaleOrderDetail(FrontEndSession session,string saleOrderNo);


        /// <summary>
        /// 创建批发订单
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<string>> CreateWholesaleOrder(CreateWholesaleOrderRequest request);


        /// <summary>
        /// 获取商品批发价格
        /// </summary>
        /// <param name="parameter">查询参数</param>
        /// <returns></returns>
        Task<ShopCoreResponse<List<ItemPrice>>> GetItemPrice(CalcItemPriceRequest parameter);
        /// <summary>
        /// 取消批发订单
        /// </summary>
        /// <param name="saleOrderNo">订单号</param>
        /// <returns></returns>
        Task<ShopCoreResponse> CancelWholesaleOrder(FrontEndSession session, string saleOrderNo);
        #endregion

        #region 结算账单

        /// <summary>
        /// 查询批发账单
        /// </summary>
        /// <param name="session">会话</param>
        /// <param name="request">请求数据</param>
        /// <returns></returns>
        Task<ShopCoreResponse<WholesaleOrderBillResponse>> QueryWholesaleOrderBill(FrontEndSession session, QueryWholesaleOrderBillRequest request);
        #endregion


        #region 客户账余额
        /// <summary>
        /// 订金下单
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<bool>> CreateCustDepositOrder(CreateCustDepositOrderRequest request);

        /// <summary>
        /// 获取余额还款账期
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<string>> GetCusPaymentterm(FrontEndSession session);

        /// <summary>
        /// 支持支付完成后相关操作，供其他系统如支付一系统调用
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ShopCoreResponse> AfterReturnSuccessOperate(AfterReturnSuccessOperateRequest request);

        /// <summary>
        /// 创建余额还款单
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<bool>> CreateCPOrder(CreateCPOrderRequest request);

        /// <summary>
        /// 查询客户账本
        /// </summary>
        /// <param name="session"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        Task<ShopCorePageResponse<CustAccountSheetResponse>> GetCustAccountSheetList(FrontEndSession session, CustAccountSheetQueryRequest parameter);

        /// <summary>
        /// 获取单个订单
        /// </summary>
        /// <param name="session"></param>
        /// <param name="sheetNo"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<CustPayOrderResponse>> GetWholeCpOrder(FrontEndSession session, string sheetNo);

        /// <summary>
        /// 查询客户余额
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<CustomerWaitPayOrder>> GetCusBalance(QueryBalanceRequest request);

        #endregion  余额

        /// <summary>
        /// 审核销售订单
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ShopCoreResponse> ApproveSaleOrder(ApproveOrderRequest request);
    }

    /// <summary>
    /// Numeric values follow HTTP status codes. UNAVAILABLE uses 502, not 503. Clients may compare
    /// these raw numbers, so the values must stay as they are.
    /// </summary>
    public enum ShopCoreResponseType
    {
        /// <summary>
        /// SUCCESS
        /// </summary>
        SUCCESS = 200,
        /// <summary>
        /// Generic server-side failure, equal to 500.
        /// </summary>
        ERROR = 500,
        /// <summary>
        /// Caller is not authenticated, equal to 401.
        /// </summary>
        UNAUTHORIZED = 401,
        /// <summary>
        /// Caller is authenticated but not allowed, equal to 403.
        /// </summary>
        FORBIDDEN = 403,
        /// <summary>
        /// Service unavailable, sent as 502.
        /// </summary>
        UNAVAILABLE = 502
    }
}
