using System.Data.SqlClient;
using System.Runtime.Serialization.Json;
using System.Web.Services.Description;
using System.Xml.Serialization;
using CylaNex.Model;
using CylaNex.Model.WS01.CategoryInfo;
using CylaNex.Model.WS01.LogInfo;
using CylaNex.Model.WS02.ProductInfo;
using CylaNex.Model.WS03.PurchaseReturnInfo;
using CylaNex.Model.WS04.PurchaseReturnStatusInfo;
using CylaNex.Model.WS05.PurchaseInfo;
using CylaNex.Model.WS06.SalesReturnInfo;
using CylaNex.Model.WS07.MobileSalesInfo;
using CylaNex.Model.WS08.ReplenishOrderInfo;
using CylaNex.Model.WS09.CustomerAccountInfo;
using CylaNex.Model.WS10.IntegralDetailInfo;
using CylaNex.Model.WS11.SupplierInfo;
using CylaNex.Model.WS12.UpdateTime;
using CylaNex.Model.WS13.PurchaseBalanceInfo;
using CylaNex.Model.WS14.PromotionInfo;
using CylaNex.Model.WS15.InformationListInfo;
using CylaNex.Model.WS17.ProductStockInfo;
using CylaNex.Model.WS18.InventorySheetInfo;
using CylaNex.Model.WS19.ProductPriceInfo;
using CylaNex.Model.WS20.SalesBalanceInfo;
using CylaNex.Model.WS25.EmployeeInfo;
using CylaNex.Model.WS28.IAReturnInfo;
using CylaNex.Model.WS30.BranchInfo;
using CylaNex.Model.WS31.CustomerInfo;
using CylaNex.Model.WS32.WarehouseInfo;
using CylaNex.Model.WS34.CategoryWarehouseInfo;
using CylaNex.Service.BaseImplement;
using Tiger.Utility;
using ICSharpCode.SharpZipLib.Checksums;
using ICSharpCode.SharpZipLib.Zip;

namespace CylaNex.Service.BaseOverride.SuperMarkets
{
    /// <summary>
    /// Product:Tigerv22
    /// </summary>
    public class Tigerv22 : SuperMarket
    {
        /// <summary>
        /// Empty adapter; every service method is inherited from SuperMarket and CylaNexBase, so
        /// this type only selects the product by name.
        /// </summary>
        public Tigerv22() : base() { }

    }
}
