using System;
using Ixdenex.eShopCore.CommModels.Enums;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels;

/// <summary>
/// Synced record keyed by ItemNo alone, so item numbers must be unique within a tenant.
/// </summary>
public class Item : ISyncEntity<string>
{
    /// <summary>
    /// 租户Id
    /// </summary>
    public string TenantId { get; set; } = string.Empty;

    /// <summary>
    /// 商品编号
    /// </summary>
    public string ItemNo { get; set; } = string.Empty;

    /// <summary>
    /// 商品名称
    /// </summary>
    public string ItemName { get; set; } = string.Empty;

    /// <summary>
    /// 商品类型
    /// </summary>
    public ItemType ItemType { get; set; }

    /// <summary>
    /// 线上商品分类
    /// </summary>
    public string ClassNo { get; set; } = string.Empty;

    /// <summary>
    /// 线下商品分类
    /// </summary>
    public string OfflineClassNo { get; set; } = string.Empty;

    /// <summary>
    /// 属性组Id
    /// </summary>
    public string AttrGroupId { get; set; } = string.Empty;

    /// <summary>
    /// 单位编号
    /// </summary>
    public string UnitNo { get; set; } = string.Empty;

    /// <summary>
    /// 上下架
    /// </summary>
    public bool Enabled { get; set; }

    /// <summary>
    /// 计价方式
    /// </summary>
    public PricePolicy PricePolicy { get; set; }

    /// <summary>
    /// 价格
    /// </summary>
    public decimal? Price { get; set; }

    /// <summary>
    /// 运费策略
    /// </summary>
    public FreightPolicy FreightPolicy { get; set; }

    /// <summary>
    /// 同城运费
    /// </summary>
    public decimal CityFreight { get; set; } = decimal.Zero;

    /// <summary>
    /// 本省运费
    /// </summary>
    public decimal ProvinceFreight { get; set; }

    /// <summary>
    /// 外省运费
    /// </summary>
    public decimal TranProvinceFreight { get; set; }

    /// <summary>
    /// 下限数量
    /// </summary>
    public decimal LowerQtyLimit { get; set; }

    /// <summary>
    /// 上限数量
    /// </summary>
    public decimal UpperQtyLimit { get; set; }

    /// <summary>
    /// 已售数量
    /// </summary>
    public decimal SoldQty { get; set; }

    /// <summary>
    /// 7天无条件退换货
    /// </summary>
    public bool FreeRefundIn7daysFlag { get; set; }

    /// <summary>
    /// 批发商品
    /// </summary>
    public bool WholesaleFlag { get; set; }

    /// <summary>
    /// 零售商品
    /// </summary>
    public bool RetailFlag { get; set; }

    /// <summary>
    /// 不可售商品
    /// </summary>
    public bool UnsaleableFlag { get; set; }

    /// <summary>
    /// 商品详情
    /// </summary>
    public string Description { get; set; } = string.Empty;

    /// <summary>
    /// 排序号
    /// </summary>
    public int Sort { get; set; }

    /// <summary>
    /// 创建人ID
    /// </summary>
    public string CreatorId { get; set; } = string.Empty;

    /// <summary>
    /// 创建时间
    /// </summary>
    public DateTime CreateTime { get; set; }

    /// <summary>
    /// 更新人Id
    /// </summary>
    public string ModifierId { get; set; } = string.Empty;

    /// <summary>
    /// 更新时间
    /// </summary>
    public DateTime ModifyTime { get; set; }

    /// <summary>
    /// 重量
    /// </summary>
    public decimal? Weight { get; set; }

    /// <summary>
    /// 获取更新时间
    /// </summary>
    /// <returns></returns>
    public DateTime GetUpdateTime() => ModifyTime;

    /// <summary>
    /// The sync key omits TenantId; callers must scope by GetTenantId to avoid collisions across
    /// tenants.
    /// </summary>
    public string GetKey() => ItemNo;
    public string GetTenantId() => TenantId;

    /// <summary>
    /// Version is always "1", so change detection must rely on GetUpdateTime, which is ModifyTime.
    /// </summary>
    public string GetVersion() => "1";
}
