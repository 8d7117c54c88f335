/*
 * Plain data holders with no logic of their own. One type pairs a data-collection API address with
 * a list of tenant and shop entries, a second type describes a single entry, and a third records
 * one line of a sale. Every property only reads and writes its private backing field, so any
 * value, including null, is stored as given and nothing is checked or computed.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Dapper;
using System.Data.SqlClient;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    /// <summary>
    /// Holds a data-collection endpoint address and its whitelist. Neither field has an
    /// initializer, so reading whitelist before it is set yields null rather than an empty list.
    /// </summary>
    class datacollectwhitelistRespon
    {


        string _DataCollectApiUrl;

        
        public string DataCollectApiUrl
        {
            get { return _DataCollectApiUrl; }
            set { _DataCollectApiUrl = value; }
        }


        List<DataCollectWhitelist> _whitelist;

        
        /// <summary>
        /// The getter returns the same list instance that was assigned, so items added or removed
        /// through either reference show up in both.
        /// </summary>
        public List<DataCollectWhitelist> whitelist
        {
            get { return _whitelist; }
            set { _whitelist = value; }
        }

        


    }

    /// <summary>
    /// One whitelist entry, identified by the pair of a tenant id and a shop number. Both are
    /// strings and stay null until assigned.
    /// </summary>
    class DataCollectWhitelist
    {

        public DataCollectWhitelist()
        {

        }


        string _tenant_id;

        
        public string tenant_id
        {
            get { return _tenant_id; }
            set { _tenant_id = value; }
        }

        string _shop_no;

        
        public string shop_no
        {
            get { return _shop_no; }
            set { _shop_no = value; }
        }



    }

    /// <summary>
    /// 销售流水
    /// </summary>
    internal class SaleFlow
    {
        /// <summary>
        /// Creates an empty record. Strings start as null, decimals start at zero, and
        /// TradeDateTime starts at DateTime.MinValue until each is set.
        /// </summary>
        public SaleFlow()
        {

        }


        /// <summary>
        /// 唯一键流水号
        /// </summary>
        long _Id;

        /// <summary>
        /// Id is a long, so an unset record reports 0 rather than null.
        /// </summary>
        public long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }


        /// <summary>
        /// 交易时间
        /// </summary>
        DateTime _TradeDateTime;

        public DateTime TradeDateTime
        {
            get { return _TradeDateTime; }
            set { _TradeDateTime = value; }
        }


        /// <summary>
        /// 商户号
        /// </summary>
        string _MerchantNo;

        public string MerchantNo
        {
            get { return _MerchantNo; }
            set { _MerchantNo = value; }
        }


        /// <summary>
        /// 门店编号
        /// </summary>
        string _StoreNo;

        public string StoreNo
        {
            get { return _StoreNo; }
            set { _StoreNo = value; }
        }

        /// <summary>
        /// 门店名称
        /// </summary>
        string _StoreName;

        public string StoreName
        {
            get { return _StoreName; }
            set { _StoreName = value; }
        }


        /// <summary>
        /// 交易流水号
        /// </summary>
        string _TransactionId;

        public string TransactionId
        {
            get { return _TransactionId; }
            set { _TransactionId = value; }
        }


        /// <summary>
        /// 商品条码
        /// </summary>
        string _Barcode;

        public string Barcode
        {
            get { return _Barcode; }
            set { _Barcode = value; }
        }


        /// <summary>
        /// 商品描述子品名
        /// </summary>
        string _ProductDesc;

        public string ProductDesc
        {
            get { return _ProductDesc; }
            set { _ProductDesc = value; }
        }


        /// <summary>
        /// 品牌名称
        /// </summary>
        string _BrandName;

        public string BrandName
        {
            get { return _BrandName; }
            set { _BrandName = value; }
        }


        /// <summary>
        /// 类目名称
        /// </summary>
        string _ClassName;

        public string ClassName
        {
            get { return _ClassName; }
            set { _ClassName = value; }
        }


        /// <summary>
        /// 零售价
        /// </summary>
        decimal _UnitPrice;

        /// <summary>
        /// UnitPrice, SalesQty and SalesAmount are stored independently, and nothing here
        /// multiplies price by quantity. For example, a price of 2.50 and a quantity of 4 yield a
        /// SalesAmount of 10.00 only if the caller assigns that value.
        /// </summary>
        public decimal UnitPrice
        {
            get { return _UnitPrice; }
            set { _UnitPrice = value; }
        }


        /// <summary>
        /// 销售数量
        /// </summary>
        decimal _SalesQty;

        public decimal SalesQty
        {
            get { return _SalesQty; }
            set { _SalesQty = value; }
        }


        /// <summary>
        /// 销售金额
        /// </summary>
        decimal _SalesAmount;

        public decimal SalesAmount
        {
            get { return _SalesAmount; }
            set { _SalesAmount = value; }
        }


        /// <summary>
        /// 交易类型
        /// </summary>
        string _TradeType;

        public string TradeType
        {
            get { return _TradeType; }
            set { _TradeType = value; }
        }


        /// <summary>
        /// 交易方式
        /// </summary>
        string _TradeMethod;

        public string TradeMethod
        {
            get { return _TradeMethod; }
            set { _TradeMethod = value; }
        }


        /// <summary>
        /// 交易渠道
        /// </summary>
        string _TradeChannel;

        public string TradeChannel
        {
            get { return _TradeChannel; }
            set { _TradeChannel = value; }
        }


        /// <summary>
        /// 优惠金额
        /// </summary>
        decimal _DiscountAmount;

        /// <summary>
        /// DiscountAmount is kept apart from SalesAmount and is never subtracted from it here. A
        /// record with SalesAmount 10.00 and DiscountAmount 1.00 still reports 10.00 as its sales
        /// amount.
        /// </summary>
        public decimal DiscountAmount
        {
            get { return _DiscountAmount; }
            set { _DiscountAmount = value; }
        }

    }
}
