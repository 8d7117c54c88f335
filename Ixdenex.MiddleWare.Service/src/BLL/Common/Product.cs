using System;

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// The sale kind of the served system, which SaveCardHelper.GetSaveCardInfo reads to pick the
    /// card table: a kind is the system of the same name in Tiger.Utility.Product.ProductType; a
    /// system with no kind of its name gives 0, which no case takes, so the caller answers its own
    /// "判断产品类型,发生错误".
    /// </summary>
    public static class Product
    {
        public enum ProductType
        {
            Retail = 1,
            Chain,
            City,
            Enterprise,
            RetailDealer,
            ChainDealer,
            PaperPos,
            CityDealer,
            Enterprise2,
            Restaruant,
            Fast,
            RestarauntDealer,
            Milk,
            Supermarket,
            FootShop
        }

        public static ProductType SaleType(int productType)
        {
            ProductType kind;
            string name = ((Tiger.Utility.Product.ProductType)productType).ToString();
            return Enum.TryParse(name, false, out kind) && Enum.IsDefined(typeof(ProductType), kind) ? kind : default(ProductType);
        }
    }
}
