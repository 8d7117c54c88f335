namespace Ixdenex.eShopCore.UIDesigner.Plugin.Model.Domain
{
    /// <summary>
    /// One data row shown by a page module (a product, a coupon, an item class): what every
    /// module row has in common.
    /// </summary>
    public abstract class ModuleResponse
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string ImageUrl { get; set; }
    }
}
