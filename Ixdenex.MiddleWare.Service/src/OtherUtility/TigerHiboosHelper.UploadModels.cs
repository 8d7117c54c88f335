/*
 * Defines the private data shapes the helper uses for stock and price uploads and their replies,
 * plus a public order class. Each inventory or price item is paired with a wrapper. The wrapper
 * holds the item and a separate decimal quantity or price, while the item itself stores that value
 * as an integer or long. Response<T> holds an array of results, and ItemResponse describes one
 * entry keyed by goods, SKU and UPC codes. The order class keeps its data in private fields only.
 */
using System.Security.Cryptography;
using Ixdenex.MiddleWare.Business;
using Tiger.Utility;
using Ixdenex.MiddleWare.Models;
using System.ServiceModel;
using Tiger.NewHandler;
using Ixdenex.Global;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    public static partial class TigerHiboosHelper
    {


        private partial class InventoryRequestItem
        {
            /// <summary>
            /// 货品编码（由6位或者7位数字组成，长度是字符串）
            /// </summary>
            public string goodsId
            {
                // goodsId reads and writes the field bes directly, with no check on the
                // 6-or-7-digit format described above, so any string, including null, is stored as
                // given.
                get { return bes; }
                set { bes = value; }
            }

            /// <summary>
            /// 库存数量
            /// </summary>
            public int stock
            {
                // stock is held as an int in bet, so a fractional quantity such as 2.5 must be
                // converted before it is assigned. The wrapper's decimal StockQty keeps the
                // unconverted figure.
                get { return bet; }
                set { bet = value; }
            }
        }

        private partial class InventoryRequestItemWrapper
        {
            /// <summary>
            /// 商品数据
            /// </summary>
            public InventoryRequestItem RequestItem { get; set; }

            /// <summary>
            /// 库存数量
            /// </summary>
            public decimal StockQty { get; set; }
        }

        private partial class PriceUploadItem
        {
            /// <summary>
            /// 商品编码
            /// </summary>
            public string outSkuId { get; set; }

            /// <summary>
            /// 货品编码（由6位或者7位数字组成，长度是字符串）
            /// </summary>
            public string goodsId { get; set; }

            /// <summary>
            /// 基本价
            /// </summary>
            public long basicPrice { get; set; }

            /// <summary>
            /// 原价
            /// </summary>
            public long originalPrice { get; set; }

            /// <summary>
            /// 特价
            /// </summary>
            public long? vipPrice { get; set; }

            /// <summary>
            /// 是否同步 0- 无效 1- 有效
            /// </summary>
            public int offlineSaleStatus { get; set; }

            /// <summary>
            /// productType, supplierId and supplierName are plain strings with no rules applied
            /// here.
            /// </summary>
            public string productType { get; set; }

            public string supplierId { get; set; }
            public string supplierName { get; set; }
        }

        private partial class PriceUploadItemWrapper
        {
            /// <summary>
            /// 商品数据
            /// </summary>
            public PriceUploadItem RequestItem { get; set; }

            /// <summary>
            /// 价格
            /// </summary>
            public decimal Price { get; set; }
        }



        private partial class Response<T>
        {
            /// <summary>
            /// code, msg and success each describe the outcome of the reply separately, and nothing
            /// here keeps them consistent with one another.
            /// </summary>
            public string code { get; set; }
            public string msg { get; set; }
            /// <summary>
            /// result holds one T per returned entry and stays null until assigned.
            /// </summary>
            public T[] result { get; set; }
            public string responseId { get; set; }
            public bool success { get; set; }
            /// <summary>
            /// rawdata is a string kept beside the parsed fields.
            /// </summary>
            public string rawdata { get; set; }
        }

        private partial class ItemResponse
        {
            /// <summary>
            /// Each entry names its item by goodsId, outSkuId and upc, with msg and errorCode
            /// giving its outcome.
            /// </summary>
            public string msg { get; set; }
            public string errorCode { get; set; }
            public string goodsId { get; set; }
            public string outSkuId { get; set; }
            public string upc { get; set; }
        }

        private partial class ItemPriceQuery
        {
            /// <summary>
            /// 商品编码
            /// </summary>
            public string ItemNo { get; set; }
            /// <summary>
            /// 库存标志
            /// </summary>
            public bool StockFlag { get; set; }

            /// <summary>
            /// 价格 
            /// </summary>
            public decimal Price { get; set; }
            /// <summary>
            /// 是否可用
            /// </summary>
            public bool ItemEnable { get; set; }
        }



        //poco order
        public partial class hiboosOrder
        {
            /// <summary>
            /// Every field is private and has no accessor in this class, so only code inside
            /// hiboosOrder can set or read them.
            /// </summary>
            private string outOrderId;
            private string thirdOrderId;
            private string deliveryType;
            private string buyerMemo;
            /// <summary>
            /// freight, orderAmount and passportFee are longs, so they hold whole numbers only, and
            /// a value such as 12.5 cannot be stored without scaling it first.
            /// </summary>
            private long freight;
            private long orderAmount;
            private bool useNewReceiver;
            private string receiver;
            private string consigneeIdCard;
            private string mobilePhone;
            private long postalCode;
            /// <summary>
            /// province, city, county and town are held as numbers, not names.
            /// </summary>
            private long province;
            private long city;
            private long county;
            private long town;
            private int multistoreId;
            private int customClearanceId;
            private string registeredTopName;
            private string registeredTopCode;
            private string streetAddress;
            private long passportFee;
            /// <summary>
            /// itemList is an array of hiboosOrderItem and is null until assigned.
            /// </summary>
            private hiboosOrderItem[] itemList;
        }
    }
}
