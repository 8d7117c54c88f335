/*
 * Most operations here return Task.FromResult of a reply carrying ShopCoreResponseType.UNAVAILABLE
 * and the NotInThisClient message, so the task is already complete, no thread or database is
 * touched and their arguments are never read. Non-generic replies come from
 * ShopCoreResponseFactory.Unavailable, while typed and paged ones come from their constructors
 * with the same code and message. SendCouponToVip and GetStoredRechargeGiveAmount do real work,
 * one on a fresh connection and the other on a new GallaTraBackEndClientService. The two private
 * step methods answer the share-reward transaction code through StepResult. The grant step fails
 * with UNAVAILABLE on every call, while the coupon step runs SendCouponService.SendCoupon on the
 * caller's connection and transaction and passes on its code and message.
 */
using Ixdenex.eShopCore.CommModels.Domain.Member;
using Ixdenex.eShopCore.CommModels.Domain.Price;
using Ixdenex.eShopCore.CommModels.Domain.WholeOrder;
using Ixdenex.eShopCore.CommModels.Domain;
using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.CommModels;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
    /// <summary>
    /// Front-end operations that the contract (IEShopFrontEndClientService and its wholesale part)
    /// declares and that this store client does not carry: this source holds no code for
    /// them, so each answers UNAVAILABLE to the eShop server instead of doing the work; the two
    /// that the client carries under other names (SendCouponToVip, GetStoredRechargeGiveAmount)
    /// are handed on to them.
    /// </summary>
    public partial class GallaTraFrontEndClientService
    {
        /// <summary>
        /// Shared message of every UNAVAILABLE answer in this file, including the grant step's
        /// StepResult, so editing it changes what all of them report.
        /// </summary>
        private const string NotInThisClient = "此门店客户端不支持该功能";

        // The grant step that the share-reward operations call inside their transaction; like
        // DoIntegralOrCashDirection it is not carried, so a reward that needs it is rolled back
        // with this answer. The coupon step is SendCouponService.SendCoupon in that transaction.
        private StepResult DoGiveIntegralOrCashDirection(DoIntegralOrCashDirectionRequest request, IDbConnection conn, IDbTransaction transaction)
        {
            // request, conn and transaction are ignored, so nothing is written before the answer.
            // The int cast turns ShopCoreResponseType.UNAVAILABLE into the number that StepResult
            // carries.
            return new StepResult { Code = (int)ShopCoreResponseType.UNAVAILABLE, Msg = NotInThisClient };
        }

        private StepResult SendCoupon(SendCouponRequest request, IDbConnection conn, IDbTransaction transaction)
        {
            var response = SendCouponService.SendCoupon(request, conn, transaction);
            // Only the code, cast to its number, and the message survive; any other content of the
            // SendCouponService reply is dropped here.
            return new StepResult { Code = (int)response.Code, Msg = response.Msg };
        }

        /// <summary>A step's answer: Code as the HTTP-style number (200 is success) and its message.</summary>
        private class StepResult
        {
            /// <summary>
            /// A plain int rather than the enum lets one class carry codes from both the
            /// UNAVAILABLE constant and SendCouponService replies; if never set it stays 0.
            /// </summary>
            public int Code { get; set; }
            public string Msg { get; set; }
        }

        /// <summary>
        /// Returns an already completed task, so an awaiting caller continues at once on the same
        /// thread. The request is not read, so a null request gets the same answer.
        /// </summary>
        public Task<ShopCoreResponse> BuyCouponSend(FrontEndBuyCouponSendRequest request)
        {
            return Task.FromResult(ShopCoreResponseFactory.Unavailable(NotInThisClient));
        }

        public Task<ShopCoreResponse> CancelCouponByVoucherNo(Ixdenex.eShopCore.CommModels.Domain.FrontEndCancelCouponByVoucherNoRequest request)
        {
            return Task.FromResult(ShopCoreResponseFactory.Unavailable(NotInThisClient));
        }

        /// <summary>
        /// Typed replies are built through the constructor with the same UNAVAILABLE code and
        /// message that the factory gives the non-generic ones, and no payload is supplied.
        /// </summary>
        public Task<ShopCoreResponse<FrontEndCheckCouponBuySchemeDetailResponse>> CheckCouponBuySchemeDetail(FrontEndCheckCouponBuySchemeDetailRequest request)
        {
            return Task.FromResult(new ShopCoreResponse<FrontEndCheckCouponBuySchemeDetailResponse>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }

        public Task<ShopCoreResponse<FrontEndCouponUseMate>> CouponUesValidate(FrontEndCouponUesValidateRequest request)
        {
            return Task.FromResult(new ShopCoreResponse<FrontEndCouponUseMate>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }

        public Task<ShopCoreResponse> CreateApplyOrder(ApplyOrderRequest applyOrderRequest)
        {
            return Task.FromResult(ShopCoreResponseFactory.Unavailable(NotInThisClient));
        }

        /// <summary>
        /// session is not checked, so a null session gets the same UNAVAILABLE answer as any other.
        /// </summary>
        public Task<ShopCoreResponse<OfflineVipCardInfo>> CreateVipCard(FrontEndSession session, CreateVipCardRequest request)
        {
            return Task.FromResult(new ShopCoreResponse<OfflineVipCardInfo>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }

        /// <summary>
        /// The public form of the grant step is also unavailable; the private
        /// DoGiveIntegralOrCashDirection above answers the same way inside the share-reward
        /// transaction.
        /// </summary>
        public Task<ShopCoreResponse<bool>> DoIntegralOrCashDirection(FrontEndSession session, DoIntegralOrCashDirectionRequest request)
        {
            return Task.FromResult(new ShopCoreResponse<bool>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }

        public Task<ShopCoreResponse<List<FrontEndFCouponBuySchemeResponse>>> GetCouponBuyScheme(FrontEndSession session,FrontEndCouponBuySchemeRequest request)
        {
            return Task.FromResult(new ShopCoreResponse<List<FrontEndFCouponBuySchemeResponse>>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }

        public Task<ShopCoreResponse<FrontEndCouponBuySchemeDetailResponse>> GetCouponBuySchemeDetail(FrontEndSession session, FrontEndCouponBuySchemeDetailRequest request)
        {
            return Task.FromResult(new ShopCoreResponse<FrontEndCouponBuySchemeDetailResponse>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }

        public Task<ShopCoreResponse<FrontEndCouponUseMap>> GetCouponUseMap(FrontEndCouponUesRequest request)
        {
            return Task.FromResult(new ShopCoreResponse<FrontEndCouponUseMap>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }

        public Task<ShopCoreResponse<List<DiscountCouponResponse>>> GetDiscountCoupon(FrontEndSession session, QueryDiscountCouponRequest request)
        {
            return Task.FromResult(new ShopCoreResponse<List<DiscountCouponResponse>>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }

        public Task<ShopCoreResponse<DiscountCouponDetailResponse>> GetDiscountCouponInfo(FrontEndSession session,string couponId)
        {
            return Task.FromResult(new ShopCoreResponse<DiscountCouponDetailResponse>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }

        public Task<ShopCoreResponse<ElectronicReceiptDetailRespones>> GetElectronicReceiptDetail(FrontEndSession session, ElectronicReceiptDetailRequest request)
        {
            return Task.FromResult(new ShopCoreResponse<ElectronicReceiptDetailRespones>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }

        public Task<ShopCoreResponse<FrontEndStoredRechargeScheme>> GetFrontEndStoredRechargeScheme(FrontEndStoredRechargeSchemeRequest request)
        {
            return Task.FromResult(new ShopCoreResponse<FrontEndStoredRechargeScheme>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }

        public Task<ShopCoreResponse<OfflineOrderResponse>> GetOfflineOrderInfo(FrontEndSession session, QueryOfflineOrderRequest request)
        {
            return Task.FromResult(new ShopCoreResponse<OfflineOrderResponse>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }

        /// <summary>
        /// Paged results use ShopCorePageResponse with the same code and message, and no page data
        /// is supplied.
        /// </summary>
        public Task<ShopCorePageResponse<ElectronicReceiptRespones>> GetOrderElectronicReceiptList(FrontEndSession session, ElectronicReceiptRequest request)
        {
            return Task.FromResult(new ShopCorePageResponse<ElectronicReceiptRespones>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }

        public Task<ShopCoreResponse<List<ReceiveCouponCurrentResponse>>> GetReceiveCouponCurrent(FrontEndSession session, ReceiveCouponCurrentRequest request)
        {
            return Task.FromResult(new ShopCoreResponse<List<ReceiveCouponCurrentResponse>>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }

        /// <summary>
        /// Unlike GetReceiveCouponCurrent above, this form takes no session, yet both give the same
        /// answer.
        /// </summary>
        public Task<ShopCoreResponse<List<ReceiveCouponCurrentResponse>>> GetReceiveCouponList(ReceiveCouponCurrentRequest request)
        {
            return Task.FromResult(new ShopCoreResponse<List<ReceiveCouponCurrentResponse>>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }

        public Task<ShopCoreResponse<FrontShareRecordTotalResponse>> GetShareSummary(FrontEndSession session)
        {
            return Task.FromResult(new ShopCoreResponse<FrontShareRecordTotalResponse>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }

        // The same query as the back end's, which this client carries.
        public Task<ShopCoreResponse<decimal?>> GetStoredRechargeGiveAmount(string schemeDetId,FrontEndSession session=null)
        {
            // A new back-end service is created on each call and only schemeDetId is passed on, so
            // session, optional and null by default, has no effect on the amount. The back end's
            // task is returned as it is, with its reply and any fault.
            return new GallaTraBackEndClientService().GetStoredRechargeGiveAmount(schemeDetId);
        }

        public Task<ShopCoreResponse<OfflineVipCardInfo>> GetVipCardInfo(FrontEndSession session, string cardId)
        {
            return Task.FromResult(new ShopCoreResponse<OfflineVipCardInfo>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }

        public Task<ShopCoreResponse<OfflineCustomerInfo>> GetWholesaleCustomerInfo(FrontEndSession session, string customerCode)
        {
            return Task.FromResult(new ShopCoreResponse<OfflineCustomerInfo>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }

        public Task<ShopCoreResponse> ModifySavingCardPassword(FrontEndSession session, ModifySavingCardPasswordRequest request)
        {
            return Task.FromResult(ShopCoreResponseFactory.Unavailable(NotInThisClient));
        }

        public Task<ShopCoreResponse> OrderToPos(OrderToPosRequest orderToPosRequest)
        {
            return Task.FromResult(ShopCoreResponseFactory.Unavailable(NotInThisClient));
        }

        public Task<ShopCorePageResponse<FrontShareRecordResponse>> QueryShareRecords(FrontEndSession session,FrontShareRecordRequest request)
        {
            return Task.FromResult(new ShopCorePageResponse<FrontShareRecordResponse>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }

        public Task<ShopCoreResponse<ReceiveCouponResult>> ReceiveCoupon(FrontEndSession session,ReceiveCouponRequest request)
        {
            return Task.FromResult(new ShopCoreResponse<ReceiveCouponResult>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }

        public Task<ShopCoreResponse<RechargeableCardRechargeResult>> RechargeableCardRecharge(SavingCardRechargeCardRequest request)
        {
            return Task.FromResult(new ShopCoreResponse<RechargeableCardRechargeResult>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }

        public Task<ShopCoreResponse<decimal>> SavingCardPayment(FrontEndSession session, SavingCardPaymentRequest request)
        {
            return Task.FromResult(new ShopCoreResponse<decimal>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }

        public Task<ShopCoreResponse<StoredValueResult>> SavingCardRecharge(FrontEndSession session, SavingCardRechargeRequest request)
        {
            return Task.FromResult(new ShopCoreResponse<StoredValueResult>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }

        public Task<ShopCoreResponse<bool>> SavingCardRechargeValidate(string tenantId, string cardId)
        {
            return Task.FromResult(new ShopCoreResponse<bool>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }

        public Task<ShopCoreResponse> SendCouponToVip(FrontEndSession session, SendCouponRequest request)
        {
            // StartNew queues the work on TaskScheduler.Current, which is the thread pool unless
            // this is called from a task on another scheduler. A failure to open the connection or
            // inside SendCoupon faults the returned task instead of throwing from this method.
            return Task.Factory.StartNew(() =>
            {
                // The connection belongs to this task alone and is disposed when SendCoupon
                // returns or throws.
                using (var conn = DbUtil.CreateConnectionAndOpen())
                {
                    // A null transaction means the coupon is sent outside any caller transaction,
                    // unlike the private SendCoupon step that runs inside the share-reward one.
                    // session is not passed on.
                    return SendCouponService.SendCoupon(request, conn, null);
                }
            });
        }

        /// <summary>
        /// The password is never compared; any value, null included, gets UNAVAILABLE, so the reply
        /// says nothing about whether the password is right.
        /// </summary>
        public Task<ShopCoreResponse> ValidatePayPassword(FrontEndSession session, string payPassword)
        {
            return Task.FromResult(ShopCoreResponseFactory.Unavailable(NotInThisClient));
        }

        /// <summary>
        /// From here on the operations are the wholesale part of the contract, and they answer the
        /// same way; ApproveSaleOrder is one that takes no session.
        /// </summary>
        public Task<ShopCoreResponse> ApproveSaleOrder(ApproveOrderRequest request)
        {
            return Task.FromResult(ShopCoreResponseFactory.Unavailable(NotInThisClient));
        }

        public Task<ShopCoreResponse> CancelWholesaleOrder(FrontEndSession session, string saleOrderNo)
        {
            return Task.FromResult(ShopCoreResponseFactory.Unavailable(NotInThisClient));
        }

        public Task<ShopCoreResponse<string>> CreateWholesaleOrder(CreateWholesaleOrderRequest request)
        {
            return Task.FromResult(new ShopCoreResponse<string>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }

        /// <summary>
        /// No prices are computed here; the caller gets no ItemPrice list, only the UNAVAILABLE
        /// code and message.
        /// </summary>
        public Task<ShopCoreResponse<List<ItemPrice>>> GetItemPrice(CalcItemPriceRequest parameter)
        {
            return Task.FromResult(new ShopCoreResponse<List<ItemPrice>>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }

        public Task<ShopCoreResponse<WholesaleOrderResponse>> GetWholesaleOrderDetail(FrontEndSession session,string saleOrderNo)
        {
            return Task.FromResult(new ShopCoreResponse<WholesaleOrderResponse>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }

        public Task<ShopCorePageResponse<WholesaleOrderResponse>> GetWholesaleOrderList(FrontEndSession session, WholesaleOrderQueryRequest parameter)
        {
            // The wholesale order list, like the other paged replies, comes back with the code and
            // message but no page data.
            return Task.FromResult(new ShopCorePageResponse<WholesaleOrderResponse>(ShopCoreResponseType.UNAVAILABLE, NotInThisClient));
        }
    }
}
