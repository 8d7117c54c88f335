using System.Collections.Generic;
using System.Threading.Tasks;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.Domain;
using Ixdenex.eShopCore.CommModels.Domain.Member;

namespace Ixdenex.eShopCore.Abstracts
{
    public interface IEShopFrontEndClientService: IWholesaleFrontEndClientService
    {
        #region 储值卡
        /// <summary>
        /// 验证支付密码
        /// </summary>
        /// <param name="session"></param>
        /// <param name="payPassword"></param>
        /// <returns></returns>
        Task<ShopCoreResponse> ValidatePayPassword(FrontEndSession session, string payPassword);

        /// <summary>
         /// 修改储值卡密码
         /// </summary>
         /// <param name="request"></param>
         /// <returns></returns>
        Task<ShopCoreResponse> ModifySavingCardPassword(FrontEndSession session, ModifySavingCardPasswordRequest request);

        /// <summary>
        /// 储值卡充值有效性验证
        /// </summary>
        /// <param name="tenantId">租户Id</param>
        /// <param name="cardId">储值卡号</param>
        /// <returns></returns>
        Task<ShopCoreResponse<bool>> SavingCardRechargeValidate(string tenantId, string cardId);

        /// <summary>
        /// 获取储值卡充值方案
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<FrontEndStoredRechargeScheme>> GetFrontEndStoredRechargeScheme(FrontEndStoredRechargeSchemeRequest request);

        /// <summary>
        /// 储值卡充值
        /// </summary>
        /// <param name="session"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<StoredValueResult>> SavingCardRecharge(FrontEndSession session, SavingCardRechargeRequest request);

        /// <summary>
        /// 储值卡支付
        /// </summary>
        /// <param name="session"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<decimal>> SavingCardPayment(FrontEndSession session, SavingCardPaymentRequest request);

        /// <summary>
        /// 查询充值赠送的金额
        /// </summary>
        /// <param name="schemeDetId"></param>
        /// <param name="session"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<decimal?>> GetStoredRechargeGiveAmount(string schemeDetId,FrontEndSession session=null);
        #endregion

        #region 会员卡

        /// <summary>
        /// 获取会员卡数据
        /// </summary>
        /// <param name="cardId">卡Id</param>
        /// <returns></returns>
        Task<ShopCoreResponse<OfflineVipCardInfo>> GetVipCardInfo(FrontEndSession session, string cardId);

        /// <summary>
        /// 获取批发客户数据
        /// </summary>
        /// <param name="customerCode">客户编码</param>
        /// <returns></returns>
        Task<ShopCoreResponse<OfflineCustomerInfo>> GetWholesaleCustomerInfo(FrontEndSession session, string customerCode);


        /// <summary>
        /// 开通会员卡
        /// </summary>
        /// <returns></returns>
        Task<ShopCoreResponse<OfflineVipCardInfo>> CreateVipCard(FrontEndSession session, CreateVipCardRequest request);

        /// <summary>
        /// 修改积分与余额的方向
        /// </summary>
        /// <param name="session"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<bool>> DoIntegralOrCashDirection(FrontEndSession session, DoIntegralOrCashDirectionRequest request);

        /// <summary>
        /// 积分兑换储存卡
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<StoredValueResult>> IntegralExchangedStored(FrontEndSession session,IntegralExchangeSavingRequest request);

        /// <summary>
        /// 获取储值卡记录
        /// </summary>
        /// <param name="session"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<List<SavingCardRecord>>> GetSavingCardRecords(FrontEndSession session, Ixdenex.eShopCore.CommModels.Domain.Conditions.SavingCardRecordConditionParameter parameter);
        #endregion


        #region 订单
        /// <summary>
        /// 获取订单信息
        /// </summary>
        /// <param name="session"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<OfflineOrderResponse>> GetOfflineOrderInfo(FrontEndSession session, QueryOfflineOrderRequest request);


        #endregion 

        #region 优惠券   

        /// <summary>
        /// 获取优惠券
        /// </summary>
        /// <param name="session"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<List<DiscountCouponResponse>>> GetDiscountCoupon(FrontEndSession session, QueryDiscountCouponRequest request);


        /// <summary>
        /// 获取优惠券详情
        /// </summary>
        /// <param name="session"></param>
        /// <param name="couponId"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<DiscountCouponDetailResponse>> GetDiscountCouponInfo(FrontEndSession session,string couponId);


        /// <summary>
        /// 获取领取优惠券中心
        /// </summary>
        /// <param name="session">会话</param>
        /// <param name="request">请求</param>
        /// <returns></returns>
        Task<ShopCoreResponse<List<ReceiveCouponCurrentResponse>>> GetReceiveCouponCurrent(FrontEndSession session, ReceiveCouponCurrentRequest request);


        /// <summary>
        /// 获取领取优惠券中心列表
        /// </summary>
        /// <param name="request">请求</param>
        /// <returns></returns>
        Task<ShopCoreResponse<List<ReceiveCouponCurrentResponse>>> GetReceiveCouponList(ReceiveCouponCurrentRequest request);

        /// <summary>
        /// 领取优惠券
        /// </summary>
        /// <param name="session"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<ReceiveCouponResult>> ReceiveCoupon(FrontEndSession session,ReceiveCouponRequest request);

        /// <summary>
        /// 获取购券列表
        /// </summary>
        /// <param name="session">会话</param>
        /// <param name="request">请求数据</param>
        /// <returns></returns>
		Task<ShopCoreResponse<List<FrontEndFCouponBuySchemeResponse>>> GetCouponBuyScheme(FrontEndSession session,FrontEndCouponBuySchemeRequest request);


        /// <summary>
        /// 获取购券方案详情
        /// </summary>
        /// <param name="request">请求数据</param>
        /// <returns></returns>
        Task<ShopCoreResponse<FrontEndCouponBuySchemeDetailResponse>> GetCouponBuySchemeDetail(FrontEndSession session, FrontEndCouponBuySchemeDetailRequest request);

        /// <summary>
        /// 检查购券方案是否可以购买
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <returns></returns>
        Task<ShopCoreResponse<FrontEndCheckCouponBuySchemeDetailResponse>> CheckCouponBuySchemeDetail(FrontEndCheckCouponBuySchemeDetailRequest request);

        /// <summary>
        /// 获取优惠券方案购买信息
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <returns></returns>
        Task<ShopCoreResponse> BuyCouponSend(FrontEndBuyCouponSendRequest request);


        /// <summary>
        /// 获取优惠券使用
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <returns></returns>
        Task<ShopCoreResponse<FrontEndCouponUseMap>> GetCouponUseMap(FrontEndCouponUesRequest request);

        /// <summary>
        /// 获取优惠券验证同步请求，写入使用记录
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <returns></returns>
        Task<ShopCoreResponse<FrontEndCouponUseMate>> CouponUesValidate(FrontEndCouponUesValidateRequest request);


        /// <summary>
        /// 发送优惠券给会员
        /// </summary>
        /// <param name="session">会话信息</param>
        /// <param name="request">发送优惠券请求</param>
        /// <returns>返回操作信息</returns>
        Task<ShopCoreResponse> SendCouponToVip(FrontEndSession session, SendCouponRequest request);
        #endregion  优惠券结束

        /// <summary>
        /// 撤销优惠券
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ShopCoreResponse> CancelCouponByVoucherNo(Ixdenex.eShopCore.CommModels.Domain.FrontEndCancelCouponByVoucherNoRequest request);

        #region 分享赚
        /// <summary>
        /// 根据会话信息查询相关记录
        /// </summary>
        /// <param name="session">会话</param>
        /// <param name="parameter">查询参数</param>
        /// <returns></returns>
        Task<ShopCorePageResponse<ShareRewardRelevanceRecordRespones>> GetShareRewardRelevanceRecord(FrontEndSession session, ShareRewardRelevanceRecordRequest parameter);

        /// <summary>
        /// 创建分享赚关系记录
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <returns></returns>
        Task<ShopCoreResponse<bool>> CreateShareRewardRelevanceRecord(ShareRewardRelevanceRecordCreateRequest request);


        /// <summary>
        /// 商品分享赚 赠送好友优惠券
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <returns></returns>
        Task<ShopCoreResponse<bool>> GiveOrderShareReward(ShareRewardRelevanceGiveRequest request);

        /// <summary>
        /// 查询前端分享信息
        /// </summary>
        /// <param name="session">会话</param>
        /// <param name="request">请求</param>
        /// <returns></returns>
        Task<ShopCorePageResponse<FrontShareRecordResponse>> QueryShareRecords(FrontEndSession session,FrontShareRecordRequest request);


        /// <summary>
        /// 查询用户分享信息统计
        /// </summary>
        /// <param name="session">会话</param>
        /// <returns></returns>
        Task<ShopCoreResponse<FrontShareRecordTotalResponse>> GetShareSummary(FrontEndSession session);
        #endregion

        #region 充值卡
        /// <summary>
        /// 充值卡充值
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<RechargeableCardRechargeResult>> RechargeableCardRecharge(SavingCardRechargeCardRequest request);


        #endregion

        #region 传递订单
        /// <summary>
        /// 传递订单
        /// </summary>
        /// <param name="orderToPosRequest"></param>
        /// <returns></returns>
        Task<ShopCoreResponse> OrderToPos(OrderToPosRequest orderToPosRequest);

        #endregion
        #region 电子小票
        /// <summary>
        /// 获取电子小票列表
        /// </summary>
        /// <param name="session">会话</param>
        /// <param name="request">请求数据</param>
        /// <returns></returns>
        Task<ShopCorePageResponse<ElectronicReceiptRespones>> GetOrderElectronicReceiptList(FrontEndSession session, ElectronicReceiptRequest request);

        /// <summary>
        /// 查询电子小票详情
        /// </summary>
        /// <param name="session">会话</param>
        /// <param name="request">请求数据</param>
        /// <returns></returns>
        Task<ShopCoreResponse<ElectronicReceiptDetailRespones>> GetElectronicReceiptDetail(FrontEndSession session, ElectronicReceiptDetailRequest request);
        #endregion
        #region 会员多级晋升
        /// <summary>
        /// 获取会员续期/升级数据
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
        Task<ShopCoreResponse<List<RenewalUpgradeResponse>>> GetRenewalUpgradeInfo(FrontEndSession session);  
        /// <summary>
        /// 会员续期/升级
        /// </summary>
        /// <returns></returns>
        Task<ShopCoreResponse> VipRenewalUpgrade(VipRenewalUpgradeSaveRequest request); 
        #endregion
        /// <summary>
        /// 创建申请单
        /// </summary>
        /// <param name="applyOrderRequest"></param>
        /// <returns></returns>
        Task<ShopCoreResponse> CreateApplyOrder(ApplyOrderRequest applyOrderRequest);
        /// <summary>
        /// 获取会员今日购买订单数及金额
        /// </summary>
        /// <param name="request">请求</param>
        /// <returns></returns>
        Task<ShopCoreResponse<List<VipBuyAmountTodayEntity>>> GetVipBuyAmountToday(VipBuyAmountTodayQueryRequest request);


        /// <summary>
        /// 根据扫码结果同步会员公众号openId
        /// </summary>
        /// <param name="request">请求</param>
        /// <returns></returns>
        Task<ShopCoreResponse> SaveGzhOpenId(FrontEndSession session, SaveGzhOpenIdRequest request);
    }
}
