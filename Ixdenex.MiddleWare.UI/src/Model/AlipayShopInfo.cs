/*
 * Carries one shop's data as auto-properties with no logic or checks, in two naming sets:
 * PascalCase, and lower case with underscores. The sets keep separate values even where names look
 * alike. Only the alias properties at the end share storage with a PascalCase property; every
 * other look-alike pair, such as Address and address, is set and read on its own. Unset strings
 * and the list stay null, bools start false and numbers start at zero.
 */
namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>
    /// An Alipay shop: the fields of the shop form, the create request and the shop query.
    /// </summary>
    public class AlipayShopInfo
    {
        public string LLBaseShopNo { get; set; }
        /// <summary>
        /// CategoryID is a string, while category_id further down is a decimal; the two are
        /// separate, so setting one leaves the other as it was.
        /// </summary>
        public string CategoryID { get; set; }
        public string BrandName { get; set; }
        public string BrandLogo { get; set; }
        public string MainShopName { get; set; }
        public string BranchShopName { get; set; }
        public string ProvinceCode { get; set; }
        public string CityCode { get; set; }
        public string DistrictCode { get; set; }
        /// <summary>
        /// Address is separate from address below, so a value written to one is not seen through
        /// the other.
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// Coordinates are kept as text here and in the separate latitude and longitude below;
        /// nothing in the class parses them or checks their range.
        /// </summary>
        public string Longitude { get; set; }
        public string Latitude { get; set; }
        public string ContactNumber { get; set; }
        public string NotifyMobile { get; set; }
        public string MainImage { get; set; }
        public string AuditImages { get; set; }
        public string BusinessTime { get; set; }
        /// <summary>
        /// is_wifi reads and writes this same value, while FreeWifi is a separate flag; setting
        /// is_wifi = true makes Wifi true and leaves FreeWifi false.
        /// </summary>
        public bool Wifi { get; set; }
        /// <summary>
        /// is_park shares this value; FreeParking is stored apart from it.
        /// </summary>
        public bool Parking { get; set; }
        public string ValueAdded { get; set; }
        /// <summary>
        /// AvgPrice is an int, whereas avg_price is a separate string; setting AvgPrice = 30 leaves
        /// avg_price null, so code that reads one set of names must fill that set.
        /// </summary>
        public int AvgPrice { get; set; }
        public string IsvUid { get; set; }
        /// <summary>
        /// The alias licence shares this value; LicenceNo, LicenceName and licence_name each hold
        /// their own.
        /// </summary>
        public string Licence { get; set; }
        public string LicenceCode { get; set; }
        public string LicenceName { get; set; }
        public string BusinessCertificate { get; set; }
        public string BusinessCertificateExpires { get; set; }
        /// <summary>
        /// IsOperatingOnline is independent of is_operating_online below; both start false.
        /// </summary>
        public bool IsOperatingOnline { get; set; }
        public string OnlineUrl { get; set; }
        public string OperateNotifyUrl { get; set; }
        public string ImplementID { get; set; }
        public bool NoSmoking { get; set; }
        /// <summary>
        /// is_mall reads and writes this property, so setting is_mall = true makes Box true as
        /// well.
        /// </summary>
        public bool Box { get; set; }
        public string RequestID { get; set; }
        public string OtherAuthorization { get; set; }
        /// <summary>
        /// LicenceExpires is distinct from LicenseExpires further down, which is spelled with an s;
        /// each keeps its own value.
        /// </summary>
        public string LicenceExpires { get; set; }
        public string OpRole { get; set; }
        public string BizVersion { get; set; }
        public string SerialNo { get; set; }
        /// <summary>
        /// shop_id, shop_name and store_id are separate from ShopID, ShopName and StoreId, so the
        /// caller has to copy values between the two sets.
        /// </summary>
        public string shop_id { get; set; }
        public string shop_name { get; set; }
        public string avg_price { get; set; }
        /// <summary>
        /// As a decimal, category_id keeps no leading zeros or non-digit characters, unlike the
        /// string CategoryID: setting "007" there corresponds to 7 here.
        /// </summary>
        public decimal category_id { get; set; }
        public bool is_inside_account { get; set; }
        public string city_code { get; set; }
        public string keyword { get; set; }
        public string address { get; set; }
        public string operate_start_time { get; set; }
        public string operate_end_time { get; set; }
        public string invoice_title { get; set; }
        public string retail_id { get; set; }
        public string store_id { get; set; }
        public string latitude { get; set; }
        public string type { get; set; }
        public string telephone { get; set; }
        public string district_code { get; set; }
        public bool is_managed_shop { get; set; }
        public string province_code { get; set; }
        /// <summary>
        /// The list is null until assigned, so it has to be created before an id can be added.
        /// </summary>
        public System.Collections.Generic.List<string> qualification_license_ids { get; set; }
        public string merchant_icons { get; set; }
        public string longitude { get; set; }
        public string status { get; set; }
        public string licence_name { get; set; }
        public string telephone_area { get; set; }
        public string telephone_extension { get; set; }
        public bool is_operating_online { get; set; }
        public string telephone_nation_code { get; set; }
        public string alipay_store_name { get; set; }
        public string commence_date { get; set; }
        public string expire_date { get; set; }
        public bool is_show { get; set; }
        public string shop_email { get; set; }
        public string reserved_phone { get; set; }
        public string business_key { get; set; }
        public string branch_type { get; set; }
        public string cert_type { get; set; }
        public bool is_support_exclusive_pay { get; set; }
        public bool is_support_outer_coupon { get; set; }
        public string LogisticsManager { get; set; }
        public string LogisticsManagerId { get; set; }
        public string LogisticsManagerTel { get; set; }
        public string FrontCounterPhoto { get; set; }
        public string Audience { get; set; }
        public string EquipmentUserRecord { get; set; }
        public string FlowPhoto { get; set; }
        public string Layout { get; set; }
        public string LocationPhoto { get; set; }
        public string OperationAndEquipmentPhoto { get; set; }
        public string IndoorIDPhotoBack { get; set; }
        public string IndoorIDPhotoFront { get; set; }
        public string IndoorLicense { get; set; }
        public string BankCardPhotoFront { get; set; }
        public string Branch { get; set; }
        public string AccountName { get; set; }
        public string ShopID { get; set; }
        public string ShopName { get; set; }
        public string ShopAddress { get; set; }
        /// <summary>
        /// Wid starts at zero, so an unset Wid cannot be told apart from an explicit 0.
        /// </summary>
        public int Wid { get; set; }
        public bool IsCanceled { get; set; }
        public string Remark { get; set; }
        public string MerchantShopId { get; set; }
        public string CountryCode { get; set; }
        public string ShopStatus { get; set; }
        public string BusinessId { get; set; }
        public string HospitalType { get; set; }
        public string AdministrationDepartment { get; set; }
        public string LegalQualificationOfShop { get; set; }
        public string HasReportDept { get; set; }
        public string IsCentralKitchen { get; set; }
        public string FoodAddress { get; set; }
        public string FoodPermitCorpType { get; set; }
        public string HasIefcDept { get; set; }
        public string BizCertNo { get; set; }
        public string BizCertIssueDate { get; set; }
        public string BizCertExpireDate { get; set; }
        public string ShopNature { get; set; }
        public string FoodPermitItems { get; set; }
        public string FirstSyncSkuUpdateTime { get; set; }
        public string FoodPermitNo { get; set; }
        public string FoodPermitIssueDate { get; set; }
        public string FoodPermitExpireDate { get; set; }
        public bool IsIllegalTemporarySite { get; set; }
        public string IllegalTemporarySitePenalty { get; set; }
        public string CateringServiceReport { get; set; }
        public bool IsSelfSetShop { get; set; }
        public bool IsCaterForOutside { get; set; }
        public bool HasLogistics { get; set; }
        public string StoreId { get; set; }
        /// <summary>
        /// category3 reads and writes this property.
        /// </summary>
        public string ThirdPartyType { get; set; }
        public string Alias { get; set; }
        /// <summary>
        /// MainShopImages is a string separate from MainImage; the alias main_image maps to
        /// MainImage, not to this property.
        /// </summary>
        public string MainShopImages { get; set; }
        public bool FreeWifi { get; set; }
        public bool FreeParking { get; set; }
        public string TicketCode { get; set; }
        public string SpecialLicenceNo { get; set; }
        public string LicenceNo { get; set; }
        public string LicenseExpires { get; set; }
        /// <summary>
        /// The alias auth_letter maps here, not to LicenceNo or LicenceExpires.
        /// </summary>
        public string LicenseAuthLetter { get; set; }
        public string OperatingLicenceNo { get; set; }
        public string OperatingLicenceName { get; set; }
        public string ShopPoiId { get; set; }

        // The names under which the shop creation screen shows a kept shop (UCreateShop
        // OnLoadData); each is the field of the same meaning above.
        public string brandName { get { return BrandName; } set { BrandName = value; } }
        /// <summary>
        /// logo_image stores into BrandLogo, so an image set through either name is read back
        /// through both.
        /// </summary>
        public string logo_image { get { return BrandLogo; } set { BrandLogo = value; } }
        public string mainBranchName { get { return MainShopName; } set { MainShopName = value; } }
        public string contact_number { get { return ContactNumber; } set { ContactNumber = value; } }
        public string notify_mobile { get { return NotifyMobile; } set { NotifyMobile = value; } }
        public string main_image { get { return MainImage; } set { MainImage = value; } }
        public string audit_images { get { return AuditImages; } set { AuditImages = value; } }
        public string business_time { get { return BusinessTime; } set { BusinessTime = value; } }
        public bool is_wifi { get { return Wifi; } set { Wifi = value; } }
        public bool is_park { get { return Parking; } set { Parking = value; } }
        public string value_added { get { return ValueAdded; } set { ValueAdded = value; } }
        public string licence { get { return Licence; } set { Licence = value; } }
        public string licence_code { get { return LicenceCode; } set { LicenceCode = value; } }
        public string business_certificate { get { return BusinessCertificate; } set { BusinessCertificate = value; } }
        public string business_certificate_expires { get { return BusinessCertificateExpires; } set { BusinessCertificateExpires = value; } }
        public string other_authorization { get { return OtherAuthorization; } set { OtherAuthorization = value; } }
        public bool is_no_smoking { get { return NoSmoking; } set { NoSmoking = value; } }
        public bool is_mall { get { return Box; } set { Box = value; } }
        public string auth_letter { get { return LicenseAuthLetter; } set { LicenseAuthLetter = value; } }
        public string category3 { get { return ThirdPartyType; } set { ThirdPartyType = value; } }
    }
}
