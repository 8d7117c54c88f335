using System;
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Ixdenex.eShopCore.Abstracts;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    /// <summary>
    /// 退货交易后台请求对象
    /// </summary>
    public class BackEndOrderReturn
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public BackEndOrderReturn()
        {
            // Only TenantId gets a default, so every other reference member, including both lists,
            // starts as null until a caller or the deserializer fills it; code that walks
            // OrderReturnOfflineDetail or OrderPaymentRecord must allow for null.
            TenantId = string.Empty;
        }

        /// <summary>
        /// 租户id
        /// </summary>
        public string TenantId { get; set; }

        /// <summary>
        /// 交易POS交易单号
        /// </summary>
        public string OrderNo { get; set; }

        /// <summary>
        /// 退款交易退货单号
        /// </summary>
        public string ReturnNo { get; set; }

        /// <summary>
        /// 退货时间
        /// </summary>
        public DateTime? ReturnDate { get; set; }

        /// <summary>
        /// 门店编号
        /// </summary>
        public string ShopNo { get; set; }

        /// <summary>
        /// vip卡号
        /// </summary>
        public string VipCardId { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string Tel { get; set; }

        /// <summary>
        /// 客户地址
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// 退货金额,包含要退其他付款方式的金额,比如储值卡,券之类的
        /// </summary>
        public decimal ReturnAmount { get; set; }

        /// <summary>
        /// 实际退货金额
        /// </summary>
        public decimal ActualReturnAmount { get; set; }

        /// <summary>
        /// 退货商品线
        /// </summary>
        public List<OrderReturnOfflineDetail> OrderReturnOfflineDetail { get; set; }

        /// <summary>
        /// 交易支付方式
        /// </summary>
        public List<Ixdenex.MiddleWare.Models.OrderPaymentRecord> OrderPaymentRecord { get; set; }




    }

    /// <summary>
    /// 二维退货返回协议
    /// </summary>
    public class OrderReturnOfflineDetail
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 租户编号
        /// </summary>
        public String TenantId { get; set; }

        /// <summary>
        /// 退货单编号
        /// </summary>
        public String ReturnNo { get; set; }

        /// <summary>
        /// 退货单行号
        /// </summary>
        public Int16 LineNo { get; set; }

        /// <summary>
        /// 退货商品id
        /// </summary>
        public String OfflineItemId { get; set; }


        /// <summary>
        /// 退货商品名称
        /// </summary>
        public String OfflineItemName { get; set; }

        /// <summary>
        /// 金额
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public decimal Quantity { get; set; }

        /// <summary>
        /// 总金额
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public OrderReturnOfflineDetail()
        {
            // Every string member starts empty rather than null, so a line built here can be
            // concatenated or compared without null checks. Price, Quantity and Amount start at
            // zero, and Amount is not derived from Price times Quantity here, so a caller must set
            // it.
            TenantId = string.Empty;
            // ModifyTime is not set and stays at DateTime.MinValue until assigned.
            ReturnNo = string.Empty;
            OfflineItemId = string.Empty;
            OfflineItemName = string.Empty;
            Id = string.Empty;
        }
    }

	/// <summary>
	/// 查询退货单
	/// </summary>
	public struct WxdQueryOrderReturnRes
	{
		/// <summary>
		/// 响应范例
		/// </summary>
		public ShopCoreResponseType code { get; set; }

		/// <summary>
		/// 请求状态说明
		///HTTP错误码，描述是否请求成功
		/// </summary>
		public string msg { get; set; }

		/// <summary>
		/// 结果集
		/// </summary>
		public BackEndOrderReturnQueryEntity data { get; set; }
	}

}
