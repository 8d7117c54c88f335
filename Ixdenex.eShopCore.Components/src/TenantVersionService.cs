/*
 * Maps between product numbers, VersionFlag values, tenant-key prefixes and display captions, and
 * checks whether a version belongs to a verification scope. GetVersionFlag turns a product number
 * into a flag, and GetValidTenantKey then derives the stored tenant key from that flag. The
 * flag-based methods throw NotSupportedException for any flag they do not list, while the string
 * overload of GetValidTenantKey and VerifyVersion fall back without throwing.
 */
using System;
using Ixdenex.eShopCore.CommModels;

namespace Ixdenex.eShopCore.Components
{
    public static class TenantVersionService
    {
        /// <summary>
        /// Wholesale versions prefix "P", the goods-up version prefixes "Y", and TigerDDD prefixes
        /// "D"; for example, (TigerForGoodsUp, "1001") gives "Y1001". Retail versions return the
        /// key unchanged.
        /// </summary>
        public static string GetValidTenantKey(VersionFlag versionFlag, string tenantKey)
        {
            switch (versionFlag)
            {
                case VersionFlag.WeiXiaoDianCommon:
                case VersionFlag.WeiXiaoDianVip:
                case VersionFlag.TigerShop:
                    return tenantKey;
                case VersionFlag.WeiXiaoDianPiFa:
                case VersionFlag.TigerPaiMaiPiFa:
                    return "P" + tenantKey;
                case VersionFlag.TigerForGoodsUp:
                    return "Y" + tenantKey;
                case VersionFlag.TigerDDD:
                    return "D" + tenantKey;
                default:
                    throw new NotSupportedException("不支持的版本");
            }
        }

        /// <summary>
        /// Matching is exact, so a product number with extra spaces or missing leading zeros throws
        /// instead of mapping.
        /// </summary>
        public static VersionFlag GetVersionFlag(string productNo)
        {
            switch (productNo)
            {
                case "0301": return VersionFlag.WeiXiaoDianCommon;
                case "0302": return VersionFlag.WeiXiaoDianVip;
                case "0305": return VersionFlag.WeiXiaoDianPiFa;
                case "0303": return VersionFlag.TigerShop;
                case "0306": return VersionFlag.TigerPaiMaiPiFa;
                case "0311": return VersionFlag.TigerForGoodsUp;
                case "0321": return VersionFlag.TigerDDD;
                default:
                    throw new NotSupportedException("不支持的版本类型");
            }
        }

        /// <summary>
        /// Returns the display caption for a flag; any flag not listed throws.
        /// </summary>
        public static string GetVersionCaption(VersionFlag flag)
        {
            switch (flag)
            {
                case VersionFlag.WeiXiaoDianVip: return "微小店会员";
                case VersionFlag.WeiXiaoDianCommon: return "微小店";
                case VersionFlag.WeiXiaoDianPiFa: return "微小店批发";
                case VersionFlag.TigerShop: return "瑞丰商城";
                case VersionFlag.TigerPaiMaiPiFa: return "瑞丰批发商城";
                case VersionFlag.TigerForGoodsUp: return "瑞丰要货商城";
                case VersionFlag.TigerDDD: return "瑞丰点餐";
                default:
                    throw new NotSupportedException("不支持的版本类型");
            }
        }

        /// <summary>
        /// Keyed by product number instead of flag; only "0306", "0311" and "0321" get a prefix,
        /// and every other code, including unknown ones, returns tenantKey unchanged.
        /// </summary>
        public static string GetValidTenantKey(string productId, string tenantKey)//临时方法
        {
            switch (productId)
            {
                case "0306":
                    return "P" + tenantKey;
                case "0311":
                    return "Y" + tenantKey;
                case "0321":
                    return "D" + tenantKey;
                default:
                    return tenantKey;
            }
        }

        /// <summary>
        /// 校验版本
        /// </summary>
        /// <param name="verifyVersion"></param>
        /// <param name="versionFlag"></param>
        /// <returns></returns>
        public static bool VerifyVersion(VerifyVersionType verifyVersion, VersionFlag versionFlag)
        {
            // Each scope accepts a fixed set of flags; for example, WholesaleCore accepts
            // WeiXiaoDianPiFa and TigerPaiMaiPiFa. Any scope not listed returns false.
            switch (verifyVersion)
            {
                case VerifyVersionType.ShopCore:
                    return versionFlag == VersionFlag.WeiXiaoDianVip || versionFlag == VersionFlag.WeiXiaoDianCommon || versionFlag == VersionFlag.TigerShop;
                case VerifyVersionType.WholesaleCore:
                    return versionFlag == VersionFlag.WeiXiaoDianPiFa || versionFlag == VersionFlag.TigerPaiMaiPiFa;
                case VerifyVersionType.PurchaseCore:
                    return versionFlag == VersionFlag.TigerForGoodsUp;
                case VerifyVersionType.Food:
                    return versionFlag == VersionFlag.TigerDDD;
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// 版本校验作用域
    /// </summary>
    public enum VerifyVersionType
    {
        /// <summary>
        /// 零售
        /// </summary>
        ShopCore,
        /// <summary>
        /// 批发
        /// </summary>
        WholesaleCore,
        /// <summary>
        /// 要货
        /// </summary>
        PurchaseCore,
        /// <summary>
        /// In VerifyVersion this scope accepts only VersionFlag.TigerDDD.
        /// </summary>
        Food
    }
}
