
/*
 * Warehouse data plus a RegionArea string array, used when creating a warehouse.
 */
namespace Ixdenex.eShopCore.CommModels.Domain
{
    public class WarehouseCreateRequest : Warehouse
    {
        public string[] RegionArea { get; set; }
    }
}
