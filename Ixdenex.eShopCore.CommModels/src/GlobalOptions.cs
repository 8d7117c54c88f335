/*
 * Holds process-wide settings for the shop core: fixed tenant and scheme constants, a weight-unit
 * test, and static option objects that other code can replace at any time. GetObmeNiaOption
 * switches on a VersionFlag and copies the matching App ID and secret pair from the current
 * DefaultWechatOptions instance into a new WeChatOptions. GetObmeNiaId returns only the App ID of
 * that result. Because the lookup reads the static DefaultWechatOptions property on every call,
 * values set there before a call are the ones returned, and a later reassignment affects only
 * later calls. GetDefalutSchemeNo and GetWeighFlag are plain lookups over private constants and
 * the private unit list.
 */
using System;
using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels;

public static class GlobalOptions
{
    /// <summary>
    /// Returned by GetDefalutSchemeNo when saasErpFlag is false; the SaaS/ERP constant below is
    /// returned when it is true.
    /// </summary>
    private const string DefalutSchemeNo = "*";
    private const string SaaSErpDefalutSchemeNo = "1";
    public const string DefalutShopNo = "00";
    //微铺易订默认租户号
    public const string MicroStoreAdminstratorTenantId = "13800000000";
    //微会员默认租户号
    public const string MicroMemberAdminstratorTenantId = "07550000000";
    //微批发默认租户号
    public const string MicroStoreWholesaleAdminstratorTenantId = "1380000000002";
    //老虎易订默认租户号
    public const string TigerEshopAdminstratorTenantId = "1390000000008";
    //老虎易订批发默认租户号
    public const string TigerEshopWholesaleAdminstratorTenantId = "1390000000009";
    /// <summary>
    /// The input is lower-cased before it is matched, so "KG" and "Kg" both count as weighed units,
    /// and any entry added here must itself be lower-case to ever match. No trimming is done, so
    /// "kg " does not match.
    /// </summary>
    static List<string> WeighFalgUnitNames = new List<string>(6) { "公斤", "斤", "kg", "千克", "克", "g" };
    /// <summary>
    /// Static and settable, so one value is shared by every caller in the process.
    /// </summary>
    public static bool PlatformFlag { get; set; } = false;


    public const string TigerEshopPurchaseAdminstratorTenantId = "";//老虎采购默认租户号

    public const string TigerOrderFoodAdminstratorTenantId = "";//老虎点餐默认租户号

    /// <summary>
    /// Picks one of the two private scheme constants, so no other value can be returned.
    /// </summary>
    public static string GetDefalutSchemeNo(bool saasErpFlag)
    {
        if (saasErpFlag)
            return SaaSErpDefalutSchemeNo;

        return DefalutSchemeNo;

    }

    /// <summary>
    /// Returns true only when the lower-cased unit name is one of the listed weight units.
    /// </summary>
    public static bool GetWeighFlag(string unitName)
    {
        // Guards the ToLower call below, which would throw on null.
        if (string.IsNullOrEmpty(unitName))
            return false;

        // ToLower uses the current culture, and the Chinese entries are unchanged by it. For
        // example, "G" becomes "g" and returns true, while "grams" returns false.
        return WeighFalgUnitNames.Contains(unitName.ToLower());
    }

    /// <summary>
    /// Returns the TigerEshop administrator tenant constant rather than a separate value.
    /// </summary>
    public static string GetDebugPaymentTenantId()
    {
        return GlobalOptions.TigerEshopAdminstratorTenantId;
    }

    /// <summary>
    /// Throws NotSupportedException for editions with no case in GetObmeNiaOption.
    /// </summary>
    public static string GetObmeNiaId(VersionFlag versionFlag)
    {
        // Any VersionFlag without a case throws inside GetObmeNiaOption before MiniAppId is read,
        // so the caller gets the exception rather than a null.
        return GetObmeNiaOption(versionFlag).MiniAppId;
    }

    /// <summary>
    /// 获取微信参数，小程序Id，小程序密钥等
    /// </summary>
    /// <param name="versionFlag"></param>
    /// <returns></returns>
    /// <exception cref="NotSupportedException"></exception>
    public static Domain.WeChat.WeChatOptions GetObmeNiaOption(VersionFlag versionFlag)
    {
        // Each case builds a new WeChatOptions, so a caller that changes the result does not alter
        // the shared DefaultWechatOptions instance.
        switch (versionFlag)
        {
            case VersionFlag.MicroStore:

                return new Domain.WeChat.WeChatOptions
                {

                    MiniAppId = DefaultWechatOptions.MicroStoreMiniAppId,
                    MiniSecret = DefaultWechatOptions.MicroStoreMiniSecret,

                };

            case VersionFlag.MicroMember:
                return new Domain.WeChat.WeChatOptions
                {

                    MiniAppId = DefaultWechatOptions.MicroMemberMiniAppId,
                    MiniSecret = DefaultWechatOptions.MicroMemberMiniSecret,

                };

            // MicroWholesale reads the MicroStoreWholesale pair; the enum name and the property
            // names differ here.
            case VersionFlag.MicroWholesale:
                return new Domain.WeChat.WeChatOptions
                {

                    MiniAppId = DefaultWechatOptions.MicroStoreWholesaleMiniAppId,
                    MiniSecret = DefaultWechatOptions.MicroStoreWholesaleMiniSecret,

                };

            case VersionFlag.TigerEshop:
                return new Domain.WeChat.WeChatOptions
                {

                    MiniAppId = DefaultWechatOptions.TigerEshopMiniAppId,
                    MiniSecret = DefaultWechatOptions.TigerEshopMiniSecret,

                };

            case VersionFlag.TigerEshopWholesale:
                return new Domain.WeChat.WeChatOptions
                {

                    MiniAppId = DefaultWechatOptions.TigerEshopWholesaleMiniAppId,
                    MiniSecret = DefaultWechatOptions.TigerEshopWholesaleMiniSecret,

                };

            case VersionFlag.TigerEshopPurchase:
                return new Domain.WeChat.WeChatOptions
                {

                    MiniAppId = DefaultWechatOptions.TigerEshopPurchaseMiniAppId,
                    MiniSecret = DefaultWechatOptions.TigerEshopPurchaseMiniSecret,
                };

            case VersionFlag.TigerOrderFood:
                return new Domain.WeChat.WeChatOptions
                {

                    MiniAppId = DefaultWechatOptions.TigerOrderFoodMiniAppId,
                    MiniSecret = DefaultWechatOptions.TigerOrderFoodMiniSecret,
                };
            // Also reached by enum values cast from numbers that have no named member.
            default:
                throw new NotSupportedException("不支持的软件版本");
        }
    }

    public static string TenantSyncDate = "tenant_sync_date";


    /// <summary>
    /// 系统预存金额 充值赠送金额
    /// </summary>
    public static readonly System.Collections.Generic.Dictionary<string, decimal> SystemStoredRechargeShememDetailIds = new System.Collections.Generic.Dictionary<string, decimal>()
    {
        {"8a0dfbb0f43f4776920671eb00000001", 50 }, //金额 50 
        {"8a0dfbb0f43f4776920671eb00000002", 100 }, //金额 100 
        {"8a0dfbb0f43f4776920671eb00000003", 150 }, //金额 150 
        {"8a0dfbb0f43f4776920671eb00000004", 200 }, //金额 200 
        {"8a0dfbb0f43f4776920671eb00000005", 300 }, //金额 300  
        {"8a0dfbb0f43f4776920671eb00000006", 500 }, //金额 500  
        {"8a0dfbb0f43f4776920671eb00000007", 1000 },//金额 1000
        };

    public const string SystemStoredRechargeShememId = "8a0dfbb0f43f4776920671eb00000000";
    public const string DemoVersionKey = "tigereshopcoredemokey";
    public const string NotFoundTenantMessage = "未获取到租户信息";
    public const string NotSyncTenantMessage = "租户信息暂未同步，稍后重试";
    /// <summary>
    /// These option holders are settable statics. Assigning a new object replaces it for every
    /// later reader, while setting a property on the current object changes it in place for all
    /// holders of that reference.
    /// </summary>
    public static Domain.TigerPay.TigerPayOptions TigerPayOptions { get; set; } = new Domain.TigerPay.TigerPayOptions();
    /// <summary>
    /// Read by GetObmeNiaOption on each call rather than cached.
    /// </summary>
    public static DefaultWechatOptions DefaultWechatOptions { get; set; } = new DefaultWechatOptions();
    public static CloudPrintOptions CloudPrintOptions { get; set; } = new CloudPrintOptions();

    public static YunlabaOptions YunlabaOptions { get; set; } = new YunlabaOptions();

    public static FnpsOptions FnpsOptions { get; set; } = new FnpsOptions();

}

/// <summary>
/// The App ID and secret pairs are read by GlobalOptions.GetObmeNiaOption, one pair per
/// VersionFlag.
/// </summary>
public class DefaultWechatOptions
{
    /// <summary>
    /// 默认微铺租户号公众号AppID
    /// </summary>
    public string MicroStoreMiniAppId { get; set; } = string.Empty;

    /// <summary>
    /// 默认微铺租户号公众号应用密钥
    /// </summary>
    public string MicroStoreMiniSecret { get; set; } = string.Empty;

    /// <summary>
    /// 微会员默认租户号公众号AppID
    /// </summary>
    public string MicroMemberMiniAppId { get; set; } = string.Empty;

    /// <summary>
    /// 微会员默认租户号公众号应用密钥
    /// </summary>
    public string MicroMemberMiniSecret { get; set; } = string.Empty;

    /// <summary>
    /// 微批发默认租户号公众号AppID
    /// </summary>
    public string MicroStoreWholesaleMiniAppId { get; set; } = string.Empty;

    /// <summary>
    /// 微批发默认租户号公众号应用密钥
    /// </summary>
    public string MicroStoreWholesaleMiniSecret { get; set; } = string.Empty;

    /// <summary>
    /// 老虎易订默认租户号公众号AppID
    /// </summary>
    public string TigerEshopMiniAppId { get; set; } = string.Empty;

    /// <summary>
    /// 老虎易订默认租户号公众号应用密钥
    /// </summary>
    public string TigerEshopMiniSecret { get; set; } = string.Empty;

    /// <summary>
    /// 老虎易订批发默认租户号公众号AppID
    /// </summary>
    public string TigerEshopWholesaleMiniAppId { get; set; } = string.Empty;

    /// <summary>
    /// 老虎易订批发默认租户号公众号应用密钥
    /// </summary>
    public string TigerEshopWholesaleMiniSecret { get; set; } = string.Empty;

    /// <summary>
    /// 老虎采购默认租户号公众号AppID
    /// </summary>
    public string TigerEshopPurchaseMiniAppId { get; set; } = string.Empty;

    /// <summary>
    /// 老虎采购默认租户号公众号应用密钥
    /// </summary>
    public string TigerEshopPurchaseMiniSecret { get; set; } = string.Empty;


    /// <summary>
    /// 老虎点餐默认租户号公众号AppID
    /// </summary>
    public string TigerOrderFoodMiniAppId { get; set; } = string.Empty;

    /// <summary>
    /// 老虎点餐默认租户号公众号应用密钥
    /// </summary>
    public string TigerOrderFoodMiniSecret { get; set; } = string.Empty;


    /// <summary>
    /// 调试批发商户OpenId
    /// </summary>
    public string DebugWholesaleOpenId { get; set; }
    /// <summary>
    /// 调试OpenId
    /// </summary>
    public string DebugOpenId { get; set; }
}

public class YunlabaOptions
{
    /// <summary>
    /// An int, unlike the string AppId in FnpsOptions, so it holds 0 until configured.
    /// </summary>
    public int AppId { get; set; }
    public string ApiUrl { get; set; } = string.Empty;
    public string Secret { get; set; } = string.Empty;
}
public class FnpsOptions
{
    /// <summary>
    /// Has no initializer, so it stays null until assigned, unlike ApiUrl and Secret.
    /// </summary>
    public string AppId { get; set; }
    public string ApiUrl { get; set; } = string.Empty;
    public string Secret { get; set; } = string.Empty;
}
