// Stand-in for the Alipay SDK responses (Aop.Api.Response) that the middleware service and its
// window read: the members they read, filled from the snake_case fields of the reply node.
using System.Collections.Generic;
using Aop.Api.Domain;

namespace Aop.Api.Response
{
    /// <summary>
    /// Keeps only these members, while the SDK's response also carries the amounts, payment time
    /// and other fields of the reply; the reader drops any field that has no member here.
    /// </summary>
    public class AlipayTradePayResponse : AopResponse
    {
        public string TradeNo { get; set; }
        public string OutTradeNo { get; set; }
        public string BuyerLogonId { get; set; }
        public string BuyerUserId { get; set; }
        public List<TradeFundBill> FundBillList { get; set; }

        /// <summary>A pending note the caller's wrapper puts on the reply (e.g. while the network is redialled); none from the gateway.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public string NotifyResult { get; set; }

        /// <summary>True when the reply carries such a pending note.</summary>
        public bool IsSuccess()
        {
            return !string.IsNullOrEmpty(NotifyResult);
        }
    }

    public class ZolozAuthenticationCustomerSmilepayInitializeResponse : AopResponse
    {
        public string Result { get; set; }
    }

    public class AlipayTradePrecreateResponse : AopResponse
    {
        public string OutTradeNo { get; set; }
        public string QrCode { get; set; }
    }

    public class AlipayTradeCancelResponse : AopResponse
    {
        public string TradeNo { get; set; }
        public string OutTradeNo { get; set; }
        public string RetryFlag { get; set; }
    }

    /// <summary>
    /// As with the pay reply, the SDK's query response also has the trade's amounts and times,
    /// which are not read into this class.
    /// </summary>
    public class AlipayTradeQueryResponse : AopResponse
    {
        public string TradeNo { get; set; }
        public string OutTradeNo { get; set; }
        public string BuyerLogonId { get; set; }
        public string BuyerUserId { get; set; }
        public string TradeStatus { get; set; }
        public List<TradeFundBill> FundBillList { get; set; }
    }

    /// <summary>
    /// The SDK's refund response also carries the refund amount, whether funds changed and the
    /// refund time; only these members are filled here.
    /// </summary>
    public class AlipayTradeRefundResponse : AopResponse
    {
        public string TradeNo { get; set; }
        public string OutTradeNo { get; set; }
        public string BuyerLogonId { get; set; }
        public string BuyerUserId { get; set; }
    }

    public class AlipayTradeFastpayRefundQueryResponse : AopResponse
    {
        public string TradeNo { get; set; }
        public string OutTradeNo { get; set; }
        public string RefundReason { get; set; }
        public string RefundStatus { get; set; }
    }

    public class AlipayOfflineMarketApplyorderBatchqueryResponse : AopResponse
    {
        public List<BizOrderQueryResponse> BizOrderInfos { get; set; }
        public string SumPage { get; set; }
    }

    public class AlipayOfflineMarketShopBatchqueryResponse : AopResponse
    {
        public List<string> ShopIds { get; set; }
        public string CurrentPage { get; set; }
        public string SumPage { get; set; }
    }

    public class AlipayOfflineMarketShopCreateResponse : AopResponse
    {
        public string ShopId { get; set; }
        public string ApplyId { get; set; }
    }

    public class AlipayOfflineMarketShopModifyResponse : AopResponse
    {
        public string ApplyId { get; set; }
    }

    public class AlipayOfflineMaterialImageUploadResponse : AopResponse
    {
        public string ImageId { get; set; }
    }

    public class AlipayOfflineMarketShopQuerydetailResponse : AopResponse
    {
        public string ShopId { get; set; }
        public string ShopName { get; set; }
        public string AvgPrice { get; set; }
        public string Categoryid { get; set; }
        public string Isinsideacct { get; set; }
        public string CityCode { get; set; }
        public string Keyword { get; set; }
        public string Address { get; set; }
        public string OperateStartTime { get; set; }
        public string OperateEndTime { get; set; }
        public string InvoiceTitle { get; set; }
        public string RetailId { get; set; }
        public string StoreId { get; set; }
        public string Latitude { get; set; }
        public string Type { get; set; }
        public string Telephone { get; set; }
        public string DistrictCode { get; set; }
        public string Ismanagedshop { get; set; }
        public string ProvinceCode { get; set; }
        public string MerchantIcons { get; set; }
        public string Longitude { get; set; }
        public string Status { get; set; }
        public string LicenceName { get; set; }
        public string TelephoneArea { get; set; }
        public string TelephoneExtension { get; set; }
        public string IsOperatingOnline { get; set; }
        public string TelephoneNationCode { get; set; }
        public string AlipayStoreName { get; set; }
        public string CommenceDate { get; set; }
        public string ExpireDate { get; set; }
        // Order, photo and account fields of the shop detail that the window's Alipay shop
        // screens copy (AlipayHelper.GetAlipayShopInfo).
        public string LogisticsManagerId { get; set; }
        public string LogisticsManagerTel { get; set; }
        public string FrontCounterPhoto { get; set; }
        public string Audience { get; set; }
        public string EquipmentUserRecord { get; set; }
        public string FlowPhoto { get; set; }
        public string Layout { get; set; }
        public string LocationPhoto { get; set; }
        public string OperationAndEquipmentPhoto { get; set; }
        public string IndoorIdphotoBack { get; set; }
        public string IndoorIdphotoFront { get; set; }
        public string IndoorLicense { get; set; }
        public string BankCardPhotoFront { get; set; }
        public string Branch { get; set; }
        public string AccountName { get; set; }
        public string IsShow { get; set; }
        public string ShopEmail { get; set; }
        public string ReservedPhone { get; set; }
        public string BusinessKey { get; set; }
        public string Branchtype { get; set; }
        public string Certtype { get; set; }
        public string Issupportexclusivepay { get; set; }
        public string Issupportoutercoupon { get; set; }
        public string ShopAddress { get; set; }
        public string Wid { get; set; }
        public string IsCanceled { get; set; }
        public string Remark { get; set; }
        public string MerchantShopId { get; set; }
        public string CountryCode { get; set; }
        public string ShopStatus { get; set; }
        public string BusinessId { get; set; }
        public string AdministrationDepartment { get; set; }
        public string BizCertExpireDate { get; set; }
        public string BizCertIssueDate { get; set; }
        public string BizCertNo { get; set; }
        public string CateringServiceReport { get; set; }
        public string FirstSyncSkuUpdateTime { get; set; }
        public string FoodAddress { get; set; }
        public string FoodPermitCorpType { get; set; }
        public string FoodPermitExpireDate { get; set; }
        public string FoodPermitIssueDate { get; set; }
        public string FoodPermitItems { get; set; }
        public string FoodPermitNo { get; set; }
        public string HasIefcDept { get; set; }
        public string HasLogistics { get; set; }
        public string HasReportDept { get; set; }
        public string HospitalType { get; set; }
        public string IllegalTemporarySitePenalty { get; set; }
        public string IsCaterForOutside { get; set; }
        public string IsCentralKitchen { get; set; }
        public string IsIllegalTemporarySite { get; set; }
        public string IsSelfSetShop { get; set; }
        public string LegalQualificationOfShop { get; set; }
        public string LogisticsManager { get; set; }
        public string ShopNature { get; set; }
        public List<string> QualificationLicenseIds { get; set; }
    }
}
