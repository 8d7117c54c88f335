/*
 * Wraps Alipay offline-market calls for this helper: batch queries of apply orders and shop ids, a
 * single-shop detail lookup and a store-id update, plus fixed lookup lists for areas and branch
 * categories. Each remote method builds its JSON BizContent by string concatenation, sends it
 * through AlipayClient.Execute, and takes the success path only when the response Code equals
 * "10000". Results come back through ref or out parameters, and the bool return reports success.
 * On a non-success code or any exception, message gets a Chinese text with the code, sub-code and
 * sub-message, or the exception text. QueryInformation relies on Replace, which maps values
 * through the Translation dictionary.
 */
namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    using Aop.Api;
    using Aop.Api.Domain;
    using Aop.Api.Request;
    using Aop.Api.Response;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Web.UI.WebControls;
    using Ixdenex.MiddleWare.UI.Action;

    internal partial class AlipayHelper
    {
        /// <summary>
        /// Queries one page of apply orders for a biz type and mode between startDate and endDate.
        /// On success sponse and sumPage are replaced. On failure only message changes, so callers
        /// should read sponse and sumPage only after a true result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool QueryInformation(string type, string mode, string startDate, string endDate, string page, ref string sumPage, ref List<BizOrderQueryResponse> sponse, ref string message)
        {
            try
            {
                AlipayOfflineMarketApplyorderBatchqueryRequest request = new AlipayOfflineMarketApplyorderBatchqueryRequest();
                // order_status is fixed to REGISTERED, so orders in other states are never
                // requested. The other arguments are inserted verbatim between quotes; for example
                // page "2" ends the JSON with "page":"2"}.
                request.BizContent = ("{" + (("\"mode\":\"" + mode + "\",") + "\"biz_type\":\"" + type + "\",")) + ("\"start_time\":\"" + startDate + "\",") + ("\"end_time\":\"" + endDate + "\",") + ("\"order_status\":\"REGISTERED\",") + ("\"page\":\"" + page + "\"") + "}";
                AlipayOfflineMarketApplyorderBatchqueryResponse response = AlipayClient.Execute<AlipayOfflineMarketApplyorderBatchqueryResponse>(request, null, this._AlipayInfo.alipay_appId);
                string code = response.Code;
                if (code == "10000")
                {
                    // An empty or missing order list still counts as success. sumPage becomes "0"
                    // and sponse a new empty list, so a successful call never hands back null
                    // here.
                    if ((response.BizOrderInfos == null) || (response.BizOrderInfos.Count == 0))
                    {
                        sumPage = "0";
                        sponse = new List<BizOrderQueryResponse>();
                        return true;
                    }
                    // sponse takes the response's own list. Each entry's province, city, district,
                    // certificate number and status are then rewritten in place through Replace,
                    // which turns blank values into empty strings and maps known keys through
                    // Translation.
                    sponse = response.BizOrderInfos;
                    foreach (BizOrderQueryResponse response2 in sponse)
                    {
                        response2.province_code = this.Replace(response2.province_code);
                        response2.city_code = this.Replace(response2.city_code);
                        response2.district_code = this.Replace(response2.district_code);
                        response2.cert_number = this.Replace(response2.cert_number);
                        response2.status = this.Replace(response2.status);
                    }
                    sumPage = response.SumPage.ToString();
                    return true;
                }
                // On a non-success code the message joins Code and SubCode, then SubMsg on a new
                // line, and sumPage and sponse keep whatever the caller passed in.
                message = "错误代码：" + response.Code + ",错误原因：" + response.SubCode + "\r\n" + response.SubMsg;
                return false;
            }
            catch (Exception exception)
            {
                // Any exception from building the request, calling Execute or processing the
                // result lands here. The full exception text, including the stack trace, goes into
                // message.
                message = "发生异常,异常信息：" + exception.ToString();
                return false;
            }
        }

        /// <summary>
        /// Returns a new one-element list holding a single fixed area whatever fAreaID is. The
        /// argument is only copied into that entry's FAreaID.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal List<AreaInfo> GetAreas(string fAreaID)
        {
            return new List<AreaInfo> { 
                new AreaInfo { AreaID = "500000", AreaName = "重庆市", FAreaID = fAreaID }
             };
        }

        /// <summary>
        /// Every typeID, whether 1, 2, 3 or any other value, yields a new one-element list with the
        /// same category entry. The return type is object, so callers must cast it back to
        /// List&lt;AlipayBranchItemTypeInfo&gt;. Because each call builds fresh instances, a caller
        /// can change the result without affecting later calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal object GetBranchItemType(int typeID, string fName)
        {
            switch (typeID)
            {
                case 1:
                {
                    List<AlipayBranchItemTypeInfo> itemTypes = new List<AlipayBranchItemTypeInfo>();
                    itemTypes.Add(new AlipayBranchItemTypeInfo { category_id = "2015050700000003", alias_name = "现代服务；生活服务；美容/美发/SPA", category_name = "现代服务；生活服务；美容/美发/SPA", branch_type = "现代服务；生活服务；美容/美发/SPA", category_level = "现代服务；生活服务；美容/美发/SPA" });
                    return itemTypes;
                }
                case 2:
                {
                    List<AlipayBranchItemTypeInfo> itemTypes = new List<AlipayBranchItemTypeInfo>();
                    itemTypes.Add(new AlipayBranchItemTypeInfo { category_id = "2015050700000003", alias_name = "现代服务；生活服务；美容/美发/SPA", category_name = "现代服务；生活服务；美容/美发/SPA", branch_type = "现代服务；生活服务；美容/美发/SPA", category_level = "现代服务；生活服务；美容/美发/SPA" });
                    return itemTypes;
                }
                case 3:
                {
                    List<AlipayBranchItemTypeInfo> itemTypes = new List<AlipayBranchItemTypeInfo>();
                    itemTypes.Add(new AlipayBranchItemTypeInfo { category_id = "2015050700000003", alias_name = "现代服务；生活服务；美容/美发/SPA", category_name = "现代服务；生活服务；美容/美发/SPA", branch_type = "现代服务；生活服务；美容/美发/SPA", category_level = "现代服务；生活服务；美容/美发/SPA" });
                    return itemTypes;
                }
            }
            List<AlipayBranchItemTypeInfo> branchItemTypes = new List<AlipayBranchItemTypeInfo>();
            branchItemTypes.Add(new AlipayBranchItemTypeInfo { category_id = "2015050700000003", alias_name = "现代服务；生活服务；美容/美发/SPA", category_name = "现代服务；生活服务；美容/美发/SPA", branch_type = "现代服务；生活服务；美容/美发/SPA", category_level = "现代服务；生活服务；美容/美发/SPA" });
            return branchItemTypes;
        }

        /// <summary>
        /// Returns the first BranchType entry whose itemTypeID equals the argument, or null when
        /// none matches. FindAll first checks whether any entry matches, then Where/First takes the
        /// earliest one. First is reached only after the count check finds a match, so an unmatched
        /// lookup returns null instead of throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal AlipayBranchItemTypeInfo GetBranchItemType(string itemTypeID)
        {
            List<AlipayBranchItemTypeInfo> matches = this.BranchType.FindAll(delegate (AlipayBranchItemTypeInfo s) {
                return s.itemTypeID == itemTypeID;
            });
            if (matches.Count > 0)
            {
                return this.BranchType.Where<AlipayBranchItemTypeInfo>(delegate (AlipayBranchItemTypeInfo p)
                {
                    return p.itemTypeID == itemTypeID;
                }).First<AlipayBranchItemTypeInfo>();
            }
            return null;
        }

        /// <summary>
        /// Fetches one page of shop ids using the configured app id. On success shopids, sumPage
        /// and currentPage are taken straight from the response. On failure they keep their prior
        /// values and message explains the error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool GetAlipayShopID(int page, ref List<string> shopids, ref string currentPage, ref string sumPage, ref string message)
        {
            try
            {
                AlipayOfflineMarketShopBatchqueryRequest request = new AlipayOfflineMarketShopBatchqueryRequest();
                // The int page is written as a quoted string, so page 3 becomes {"page":"3"}.
                request.BizContent = "{\"page\":\"" + page + "\"}";
                AlipayOfflineMarketShopBatchqueryResponse response = AlipayClient.Execute<AlipayOfflineMarketShopBatchqueryResponse>(request, null, this._AlipayInfo.alipay_appId);
                if (response.Code == "10000")
                {
                    shopids = response.ShopIds;
                    sumPage = response.SumPage;
                    currentPage = response.CurrentPage;
                    return true;
                }
                message = "错误代码：" + response.Code + ",错误原因：" + response.SubCode + "\r\n" + response.SubMsg;
                return false;
            }
            catch (Exception exception)
            {
                message = "获取门店列表发生异常,异常信息：" + exception.ToString();
                return false;
            }
        }

        /// <summary>
        /// Loads the details of one shop and copies them field by field into a new AlipayShopInfo.
        /// That object reaches the caller through shop only when the call succeeds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool GetAlipayShopInfo(string shopID, out AlipayShopInfo shop, ref string message)
        {
            // An out parameter must be assigned before every return, including the catch path.
            // Setting it here makes shop null whenever false is returned.
            shop = null;
            try
            {
                AlipayOfflineMarketShopQuerydetailRequest request = new AlipayOfflineMarketShopQuerydetailRequest();
                request.BizContent = "{\"shop_id\":\"" + shopID + "\"}";
                AlipayOfflineMarketShopQuerydetailResponse response = AlipayClient.Execute<AlipayOfflineMarketShopQuerydetailResponse>(request, null, this._AlipayInfo.alipay_appId);
                string code = response.Code;
                if (code != "10000")
                {
                    message = "错误代码：" + response.Code + ",错误原因：" + response.SubCode + "\r\n" + response.SubMsg;
                    return false;
                }
                AlipayShopInfo info = new AlipayShopInfo();
                info.shop_id = response.ShopId;
                info.shop_name = response.ShopName;
                info.avg_price = response.AvgPrice;
                // A blank category id becomes 0. Any other value must parse as a decimal; a
                // non-numeric one throws inside the try, so the call returns false and shop stays
                // null.
                info.category_id = (string.IsNullOrWhiteSpace(response.Categoryid)) ? 0M : Convert.ToDecimal(response.Categoryid);
                // Each yes/no flag in this mapping is true only for exactly "Y". Null, empty, "N"
                // and lowercase "y" all give false.
                info.is_inside_account = (response.Isinsideacct == "Y");
                info.city_code = response.CityCode;
                info.keyword = response.Keyword;
                info.address = response.Address;
                info.operate_start_time = response.OperateStartTime;
                info.operate_end_time = response.OperateEndTime;
                info.invoice_title = response.InvoiceTitle;
                info.retail_id = response.RetailId;
                info.store_id = response.StoreId;
                info.latitude = response.Latitude;
                info.type = response.Type;
                info.telephone = response.Telephone;
                info.district_code = response.DistrictCode;
                info.is_managed_shop = (!string.IsNullOrWhiteSpace(response.Ismanagedshop) && (response.Ismanagedshop == "Y"));
                info.province_code = response.ProvinceCode;
                info.qualification_license_ids = response.QualificationLicenseIds;
                info.merchant_icons = response.MerchantIcons;
                info.longitude = response.Longitude;
                info.status = response.Status;
                info.licence_name = response.LicenceName;
                info.telephone_area = response.TelephoneArea;
                info.telephone_extension = response.TelephoneExtension;
                info.is_operating_online = (!string.IsNullOrWhiteSpace(response.IsOperatingOnline) && (response.IsOperatingOnline == "Y"));
                info.telephone_nation_code = response.TelephoneNationCode;
                info.alipay_store_name = response.AlipayStoreName;
                info.commence_date = response.CommenceDate;
                info.expire_date = response.ExpireDate;
                info.is_show = (!string.IsNullOrWhiteSpace(response.IsShow) && (response.IsShow == "Y"));
                info.shop_email = response.ShopEmail;
                info.reserved_phone = response.ReservedPhone;
                info.business_key = response.BusinessKey;
                info.branch_type = response.Branchtype;
                info.cert_type = response.Certtype;
                info.is_support_exclusive_pay = (!string.IsNullOrWhiteSpace(response.Issupportexclusivepay) && (response.Issupportexclusivepay == "Y"));
                info.is_support_outer_coupon = (!string.IsNullOrWhiteSpace(response.Issupportoutercoupon) && (response.Issupportoutercoupon == "Y"));
                // shop is assigned only after every field has been copied, so a failure partway
                // through never exposes a half-filled object.
                shop = info;
                return true;
            }
            catch (Exception exception)
            {
                message = "获取门店信息列表发生异常,异常信息：" + exception.ToString();
                return false;
            }
        }

        /// <summary>
        /// Normalizes a response value. Null, empty or whitespace becomes "" without consulting
        /// Translation. A value present as a key in Translation is replaced by its mapped value,
        /// and anything else passes through unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string Replace(string oldVal)
        {
            if (string.IsNullOrWhiteSpace(oldVal))
            {
                return "";
            }
            if (this.Translation.Keys.Contains<string>(oldVal))
            {
                return this.Translation[oldVal];
            }
            return oldVal;
        }

        /// <summary>
        /// Sets the store_id of one Alipay shop. On success message becomes the response's Msg
        /// followed by its SubMsg, which may add nothing when SubMsg is empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool EditAlipayShopStoreID(string shopID, string store_id, ref string message)
        {
            try
            {
                AlipayOfflineMarketShopModifyRequest request = new AlipayOfflineMarketShopModifyRequest();
                // out_request_no gets a fresh Guid on every call, so repeating the same change is
                // sent as a new request number each time.
                request.BizContent = ("{" + ("\"shop_id\":\"" + shopID + "\",") + ("\"store_id\":\"" + store_id + "\",") + ("\"out_request_no\":\"" + Guid.NewGuid().ToString() + "\"")) + "}";
                AlipayOfflineMarketShopModifyResponse response = AlipayClient.Execute<AlipayOfflineMarketShopModifyResponse>(request, null, this._AlipayInfo.alipay_appId);
                if (response.Code != "10000")
                {
                    message = "错误代码：" + response.Code + ",错误原因：" + response.SubCode + "\r\n" + response.SubMsg;
                    return false;
                }
                message = response.Msg + response.SubMsg;
                return true;
            }
            catch (Exception exception)
            {
                message = "修改门店外部ID发生异常,异常信息：" + exception.ToString();
                return false;
            }
        }

        /// <summary>
        /// Runs the same page query as the int-only overload, but passes the caller-supplied token
        /// to Execute in place of the configured app id. The shop ids come back in branchs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool GetAlipayShopID(string token, int page, ref List<string> branchs, ref string currentPage, ref string sumPage, ref string message)
        {
            try
            {
                AlipayOfflineMarketShopBatchqueryRequest request = new AlipayOfflineMarketShopBatchqueryRequest();
                request.BizContent = "{\"page\":\"" + page + "\"}";
                AlipayOfflineMarketShopBatchqueryResponse response = AlipayClient.Execute<AlipayOfflineMarketShopBatchqueryResponse>(request, null, token);
                if (response.Code == "10000")
                {
                    branchs = response.ShopIds;
                    currentPage = response.CurrentPage;
                    sumPage = response.SumPage;
                    return true;
                }
                message = "错误代码：" + response.Code + ",错误原因：" + response.SubCode + "\r\n" + response.SubMsg;
                return false;
            }
            catch (Exception exception)
            {
                message = "获取门店列表发生异常,异常信息：" + exception.ToString();
                return false;
            }
        }
    }
}
