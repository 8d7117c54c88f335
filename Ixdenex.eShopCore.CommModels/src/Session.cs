namespace Ixdenex.eShopCore.CommModels;

/// <summary>
/// All strings start empty rather than null. IndependentVerFlag starts true, so a session that
/// never sets it is treated as the standalone edition.
/// </summary>
public abstract class Session
{
    /// <summary>
    /// 当前租户
    /// </summary>
    public string ValidTenantKey { get; set; } = string.Empty;

    /// <summary>
    /// 租户密钥
    /// </summary>
    public string TenantKey { get; set; } = string.Empty;

    /// <summary>
    /// 租户Id
    /// </summary>
    public string TenantId { get; set; } = string.Empty;

    /// <summary>
    /// 软件状态
    /// </summary>
    public SoftwareStatuType SoftwareStatuType { get; set; }

    /// <summary>
    /// 软件版本标识
    /// </summary>
    public VersionFlag VersionFlag { get; set; }

    /// <summary>
    /// SaaS/ERP标识
    /// </summary>
    public bool SaaSErpFalg { get; set; }

    /// <summary>
    /// 独立版本标识（线上/线下版） 默认独立运行的版本 如果是线下版 这返回false
    /// </summary>
    public bool IndependentVerFlag { get; set; } = true;


}



/// <summary>
/// Id and OpenId default to empty. The card, scheme and customer fields are null when absent.
/// </summary>
public class FrontEndSession : Session
{
    /// <summary>
    /// 当前用户Id
    /// </summary>
    public string Id { get; set; } = string.Empty;


    /// <summary>
    /// 昵称
    /// </summary>
    public string Name { get; set; } = string.Empty;


    /// <summary>
    /// 会员卡Id
    /// </summary>
    public string? VipCardId { get; set; }

    /// <summary>
    /// 会员卡所属店铺号
    /// </summary>
    public string? VipShopNo { get; set; }
    /// <summary>
    /// Nullable and undocumented; it is set alongside VipCardId and VipShopNo.
    /// </summary>
    public string? CardType { get; set; }

    /// <summary>
    /// 当前访问的版本
    /// </summary>
    public VersionFlagExtend? VersionFlagExtend { get; set; }

    /// <summary>
    /// 商城版本使用会员卡
    /// </summary>
    public bool VipFlag { get; set; }

    /// <summary>
    /// 是否当前版本
    /// </summary>
    public bool CurrentFlag { get; set; }

    /// <summary>
    /// 报价单方案编号
    /// </summary>
    public string? SchemeNo { get; set; }

    /// <summary>
    /// 前台客户编号
    /// </summary>
    public string? CustomerCode { get; set; }

    /// <summary>
    /// 小区编号
    /// </summary>
    public string? CustomerRegionNo { get; set; }
    /// <summary>
    /// openid标识
    /// </summary>
    public string OpenId { get; set; } = string.Empty;


    /// <summary>
    /// Null until set.
    /// </summary>
    public string? SessionKey { get; set; }
}
