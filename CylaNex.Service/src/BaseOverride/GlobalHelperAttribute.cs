using System;
using System.Linq;
using CylaNex.Model;
using Tiger.Utility.Product;

namespace CylaNex.Service.BaseOverride
{
    internal static partial class GlobalHelper
    {
        /// <summary>
        /// 从类或属性的映射特性中取当前产品所用的一个：当前产品有自己的特性（Gallatra、TigerV26、TigerV25）时用它，
        /// 否则用不属于任何产品的特性（DefaultCustom、Sql）；都没有时返回null（此产品不映射该类或属性）。
        /// </summary>
        /// <param name="attributes">GetCustomAttributes 的结果</param>
        internal static object GetAttribute(object[] attributes)
        {
            if (attributes == null || attributes.Length == 0)
            {
                return null;
            }
            Type productAttribute = null;
            // When _DiArgs or Product is null, or the product type is not listed, productAttribute
            // stays null. No attribute's type equals null, so the lookup falls through to the
            // non-product attributes.
            if (_DiArgs != null && _DiArgs.Product != null)
            {
                switch (_DiArgs.Product.ProductType)
                {
                    case ProductType.服装系统:
                        productAttribute = typeof(GallatraAttribute);
                        break;
                    case ProductType.虎威超市:
                        productAttribute = typeof(TigerV26Attribute);
                        break;
                    case ProductType.虎威自选超市:
                        productAttribute = typeof(TigerV25Attribute);
                        break;
                }
            }
            object own = attributes.FirstOrDefault(a => a.GetType() == productAttribute);
            if (own != null)
            {
                return own;
            }
            // TigerV61Attribute is excluded here but no product type selects it above, so it is
            // never returned.
            Type[] productAttributes = { typeof(GallatraAttribute), typeof(TigerV26Attribute), typeof(TigerV25Attribute), typeof(TigerV61Attribute) };
            // If several non-product attributes are present, the first in array order wins.
            return attributes.FirstOrDefault(a => !productAttributes.Contains(a.GetType()));
        }
    }
}
