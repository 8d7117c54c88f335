namespace Ixdenex.eShopCore.CommModels;

/// <summary>
/// 商品分类
/// </summary>
public class ItemClassInfo : ItemClass
{
    /// <summary>
    /// Url
    /// </summary>
    public string? Url { get; set; }
}
