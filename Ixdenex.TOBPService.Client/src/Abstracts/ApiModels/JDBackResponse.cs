using System;
using System.Collections.Generic;
namespace Ixdenex.TOBPService.Client.Abstracts.ApiModels
{
    /// <summary>
    /// Request to match SKU codes for one batch; every entry in skuInfoList belongs to batch_no.
    /// </summary>
    public class JdUserItemMatchRequest
    {
        /// <summary>
        /// 门店标识
        /// </summary>
        public string tenantId { get; set; }

        /// <summary>
        /// 商户编码
        /// </summary>
        public string mch_id { get; set; }

        /// <summary>
        /// 京东 shopId (商家方唯一标识，必填)
        /// </summary>
        public string shop_id { get; set; }

        /// <summary>
        /// 门店编码
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 赋码批次号(必填)一次请求表示一个批次
        /// </summary>
        public string batch_no { get; set; }
        /// <summary>
        /// Each entry needs skuId or outSkuId.
        /// </summary>
        public List<JdItemMatchRequestInfo> skuInfoList { get; set; } 

        /// <summary>
        /// 京东账号 (the platform account the matched SKUs belong to; the window's JingDongConfig)
        /// </summary>
        public string user_no { get; set; }
    }
    public class JdItemMatchRequestInfo
    {
        /// <summary>
        /// 京东 skuId (与商家方SKU编码选填一个)
        /// </summary>
        public string skuId { get; set; }

        /// <summary>
        /// 商家SKU编码(与京东skuId选填一个)
        /// </summary>
        public string outSkuId { get; set; }

        /// <summary>
        /// upc编码(必填,“呆滞库存”和“赋码商品”不必填)
        /// </summary>
        public string upc { get; set; }

        /// <summary>
        /// 泰格货号 (the store's own item code the SKU is matched to; the window's JingDongConfig)
        /// </summary>
        public string TOBPSkuNo { get; set; }

        /// <summary>京东 skuId, under the name the window's match screen gives it.</summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public string ItemNo { get { return skuId; } set { skuId = value; } }

        /// <summary>商家SKU编码, under the name the window's match screen gives it.</summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public string OuterSkuId { get { return outSkuId; } set { outSkuId = value; } }
    }
    /// <summary>
    /// 获取订单ID出错时返回的响应
    /// </summary>
    public class JdGetOrderIdError
    {
        /// <summary>
        /// 常用状态取值如下：
        /// 200  ： 请求无异常
        /// 500  ： 系统异常
        /// 406  ： 传入参数班级异常
        /// 1110:   沙箱key验证失败
        /// 1111:   参数异常
        /// 2004 ： 验签失败
        /// 2005 :  服务不可用
        /// 2006 ： key/secret 失败
        /// </summary>
        
        public string msg { get; set; }
        /// <summary>
        /// 响应值
        /// </summary>
        public int code { get; set; }
    }
    /// <summary>
    /// 获取订单ID响应值
    /// </summary>
    public class JdOrderIdResponseItem
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        public string order_id { get; set; }
        /// <summary>
        /// 订单状态
        /// 京东订单状态：36000	到家订单已创建未支付	
        /// 33600	等待支付	
        /// 30350	京东下单并支付成功	
        /// 30360	门店已接单	
        /// 30340	用户已提货/已签收/已验证（妥投-已完成）	
        /// 30110	已取消	
        /// 30130	已拒绝	
        /// 30140	用户退款中	
        /// 30150	用户已退款	
        /// 30500	商家部分处理	
        /// 30070	配送中，骑手已取货	
        /// 10130	配送完成（完结）做到店自提，取消免运费：（仅限出库/打包），规则必填，如：用户故意骚扰商家自提单子	
        /// 1050	配送完成（完结）	
        /// 30240	用户已收货/顾客已提货/到家自提(妥投-已完成，有金额)
        /// 注 ： 获取到继续往下请求 ， 0 错误结束
        /// </summary>
        public int status { get; set; }
    }
    /// <summary>
    /// 响应参数
    /// </summary>
    public class JdOrderIdResponseVernier
    {
        /// <summary>
        /// 动态指针（即search_after）
        /// 第一页传空；
        /// 之后每次请求都返回下一页的动态指针，由开发者传入。
        /// </summary>
        public string vernier { get; set; }
        /// <summary>
        /// 是否有更多数据
        /// 1:   有
        /// 0 : 没有
        /// </summary>
        public int has_more { get; set; }
    }

    /// <summary>
    /// 动态参数
    /// </summary>
    public class JdGetOrderIdByPageRequest
    {
        /// <summary>
        /// 	店铺编码
        /// </summary>
        public string app_poi_code { get; set; }
        /// <summary>
        /// 查询条件-起始时间。时间格式：Unix timestamp，精确到毫秒。
        /// </summary>
        public long start_time { get; set; }

        /// <summary>
        /// 查询条件-结束时间。时间格式：Unix timestamp，精确到毫秒。
        /// 注意：查询时间范围不要超过24h。
        /// </summary>
        public long end_time { get; set; }
        /// <summary>
        /// 第一页传空；
        /// 第一次使用超时间范围查询时需要初始化。
        /// 之后每次请求都返回下一页的动态指针，由开发者传入。
        /// </summary>
        public string vernier { get; set; }
        /// <summary>
        /// 以英文逗号分隔的订单状态(可选)
        /// 可接收的订单状态:
        /// 1：订单预计30秒后到账，请稍后查询订单状态通知；
        /// 2：订单待确认，超时将会自动拒单退款；
        /// 4：商家已接单，可进行出单；
        /// 5：订单配送中；
        /// 6：订单已送达；
        /// 7：用户主动退单；
        /// 8：商家配送完成，等待骑手取货；
        /// 9：商家确认订单，订单进入备货阶段
        /// </summary>
        public string status_list { get; set; }
    }

    /// <summary>
    /// One page of the order list; resultList holds the orders on this page.
    /// </summary>
    public class JdOrderPagedList
    {
        /// <summary>
        /// 募值
        /// </summary>
        public int pageNo { get; set; }
        /// <summary>
        /// 大小
        /// </summary>
        public int pageSize { get; set; }
        /// <summary>
        /// 最大页码
        /// </summary>
        public int maxPageSize { get; set; }
        /// <summary>
        /// 总数
        /// </summary>
        public int totalCount { get; set; }
        /// <summary>
        /// 总页码
        /// </summary>
        public int totalPage { get; set; }
        /// <summary>
        /// 当前页
        /// </summary>
        public int page { get; set; }
        /// <summary>
        /// Orders on this page; may be empty on the last page.
        /// </summary>
        public List<JdOrderInfo> resultList { get; set; }
    }

    public class JdOrderInfo
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        public long orderId { get; set; }
        /// <summary>
        /// 下单技能标识
        /// 1、Jos-沙箱对应的数据标识
        /// 2、Jos-商家的对应标识
        /// 3、Eco-沙箱对应的数据标识
        /// 4、Eco商家的对应标识
        /// </summary>
        public int srcInnerType { get; set; }
        /// <summary>
        /// 订单类型
        /// 4、终端订单类型
        /// </summary>
        public int orderType { get; set; }
        /// <summary>
        /// 订单状态
        /// 京东订单状态：已经CMD文档完成任务的状态
        /// 注:根据细节数据中的状态值实时更新数据库
        /// </summary>
        public int orderStatus { get; set; }
        /// <summary>
        /// 订单时间
        /// </summary>
        public System.DateTime orderStatusTime { get; set; }
        /// <summary>
        /// 商家备注
        /// </summary>
        public string orderVenderRemark { get; set; }
        /// <summary>
        /// 下单时间
        /// </summary>
        public System.DateTime orderStartTime { get; set; }
        /// <summary>
        /// 购买时间
        /// </summary>
        public System.DateTime orderPurchaseTime { get; set; }
        /// <summary>
        /// 京东理赔类型
        /// </summary>
        public int orderAgingType { get; set; }
        /// <summary>
        /// 计划配送开始时间
        /// </summary>
        public System.DateTime orderPreStartDeliveryTime { get; set; }
        /// <summary>
        /// 计划配送结束时间
        /// </summary>
        public System.DateTime orderPreEndDeliveryTime { get; set; }
        /// <summary>
        /// 最晚拣货完成时间
        /// </summary>
        public System.DateTime pickDeadline { get; set; }
        /// <summary>
        /// 订单取消时间
        /// </summary>
        public System.DateTime orderCancelTime { get; set; }
        /// <summary>
        /// 订单取消原因说明
        /// </summary>
        public string orderCancelRemark { get; set; }
        /// <summary>
        /// 分拣单原始订单号
        /// </summary>
        public string orgCode { get; set; }
        /// <summary>
        /// 购买用户PIN
        /// </summary>
        public string buyerPin { get; set; }
        /// <summary>
        /// 下单人姓名
        /// </summary>
        public string buyerFullName { get; set; }
        /// <summary>
        /// 下单人地址
        /// </summary>
        public string buyerFullAddress { get; set; }
        /// <summary>
        /// 下单人座机
        /// </summary>
        public string buyerTelephone { get; set; }
        /// <summary>
        /// 下单人手机号
        /// </summary>
        public string buyerMobile { get; set; }
        /// <summary>
        /// 下单人手机号后四位
        /// </summary>
        public string lastFourDigitsOfBuyerMobile { get; set; }
        /// <summary>
        /// 配送站点ID
        /// </summary>
        public string deliveryStationNo { get; set; }
        /// <summary>
        /// 配送站点ID(isv传入)
        /// </summary>
        public string deliveryStationNoIsv { get; set; }
        /// <summary>
        /// 运单站点名称
        /// orderStatus = 66时, 配送站点名称将为null
        /// </summary>
        public string deliveryStationName { get; set; }
        /// <summary>
        /// 配送员ID
        /// orderStatus = 66时, 配送员ID将为null
        /// </summary>
        public string deliveryCarrierNo { get; set; }
        /// <summary>
        /// 配送员姓名
        /// </summary>
        public string deliveryCarrierName { get; set; }
        /// <summary>
        /// 物流信单号
        /// </summary>
        public string deliveryBillNo { get; set; }
        /// <summary>
        /// 订单重量
        /// </summary>
        public decimal deliveryPackageWeight { get; set; }
        /// <summary>
        /// 配送完成时间
        /// </summary>
        public System.DateTime deliveryConfirmTime { get; set; }
        /// <summary>
        /// 支付方式(1-货到付款，2-到付刷卡，3-预支付orderStatus = 30则不允许退货)
        /// </summary>
        public int orderPayType { get; set; }
        /// <summary>
        /// 支付渠道 0：默认其他 1：晓投宝 2：工银扫码 3：龙支付支付宝 4：龙支付微信 5:囊中平台 6:微信
        /// *5和6不用自己验签，由公共服务完成验签然后发送jmq消息通知到具体业务模块
        /// </summary>
        public int payChannel { get; set; }
        /// <summary>
        /// 总金额(包含运费和四舍五入)
        /// </summary>
        public long orderTotalMoney { get; set; }
        /// <summary>
        /// 优惠金额
        /// </summary>
        public long orderDiscountMoney { get; set; }
        /// <summary>
        /// 运费总额
        /// </summary>
        public long orderFreightMoney { get; set; }
        /// <summary>
        /// 基础运费价格
        /// </summary>
        public long orderBaseFreightMoney { get; set; }
        /// <summary>
        /// 同城运力定价
        /// </summary>
        public int localDeliveryMoney { get; set; }
        /// <summary>
        /// 商家支付的距离加价部分 仅限京东暂不支持
        /// </summary>
        public long merchantPaymentDistanceFreightMoney { get; set; }
        /// <summary>
        /// 应收运费 仅限京东暂不支持
        /// </summary>
        public long orderReceivableFreight { get; set; }
        /// <summary>
        /// 距离加价部分 仅限京东暂不支持
        /// </summary>
        public long orderDistanceStepFreight { get; set; }
        /// <summary>
        /// 平台小分抵扣金额
        /// </summary>
        public long platformPointsDeductionMoney { get; set; }
        /// <summary>
        /// 买家实付金额 判断消费者是否退货，主要是以字段
        /// </summary>
        public long orderBuyerPayableMoney { get; set; }
        /// <summary>
        /// 包装费
        /// </summary>
        public long packagingMoney { get; set; }
        /// <summary>
        /// 小费金额
        /// </summary>
        public long tips { get; set; }
        /// <summary>
        /// 是否调价
        /// </summary>
        public bool adjustIsExists { get; set; }
        /// <summary>
        /// 调价单ID
        /// </summary>
        public long adjustId { get; set; }
        /// <summary>
        /// 是否团购
        /// </summary>
        public bool isGroupon { get; set; }
        /// <summary>
        /// 坐标类型
        /// </summary>
        public int buyerCoordType { get; set; }
        /// <summary>
        /// 城市
        /// </summary>
        public string buyerCityName { get; set; }
        /// <summary>
        /// 区域
        /// </summary>
        public string buyerCountryName { get; set; }
        /// <summary>
        /// 买家订单备注
        /// </summary>
        public string orderBuyerRemark { get; set; }
        /// <summary>
        /// 归航业务类型
        /// </summary>
        public string businessTag { get; set; }
        /// <summary>
        /// 收货人地址经纬度
        /// </summary>
        public string buyerPoi { get; set; }
        /// <summary>
        /// 开票人-收货人姓名
        /// </summary>
        public string ordererName { get; set; }
        /// <summary>
        /// 开票人-收货人手机号
        /// </summary>
        public string ordererMobile { get; set; }
        /// <summary>
        /// 订单包裹数
        /// </summary>
        public int orderNum { get; set; }
        /// <summary>
        /// 6-原单退
        /// </summary>
        public int businessType { get; set; }
        /// <summary>
        /// 店员ID
        /// </summary>
        public string venderVipCardId { get; set; }
        /// <summary>
        /// 发票的状态
        /// </summary>
        public int orderInvoiceOpenMark { get; set; }
        /// <summary>
        /// 订单商品
        /// </summary>
        public List<JdOrderProduct> orderProductList { get; set; }
        /// <summary>
        /// 优惠
        /// </summary>
        public List<JdOrderDiscount> orderDiscountList { get; set; }
    }

    /// <summary>
    /// Product line of an order; prices are long values, so no decimal fraction is held.
    /// </summary>
    public class JdOrderProduct
    {
        /// <summary>
        /// 定制信息
        /// </summary>
        public string skuCostumeProperty { get; set; }
        /// <summary>
        /// 调价单ID
        /// </summary>
        public long adjustId { get; set; }
        /// <summary>
        /// skuId
        /// </summary>
        public string skuId { get; set; }
        /// <summary>
        /// 商品外部ID
        /// </summary>
        public string localSkuId { get; set; }
        /// <summary>
        /// 特殊服务标识
        /// </summary>
        public string specialServiceTag { get; set; }
        /// <summary>
        /// skuName商品名称
        /// </summary>
        public string skuName { get; set; }
        /// <summary>
        /// 商品的外部服务编码
        /// </summary>
        public string skuIdIsv { get; set; }
        /// <summary>
        /// 售卖京东价
        /// </summary>
        public long skuJdPrice { get; set; }
        /// <summary>
        /// 售卖采购价
        /// </summary>
        public long skuPurchasePrice { get; set; }
        /// <summary>
        /// 商品数量
        /// </summary>
        public int skuCount { get; set; }
        /// <summary>
        /// 调价时缺货商品的反映:1：更换商品（无差异） 2：不购买（无法接受缺货的商品将从订单中自动删除） 3：缺货转下单 4：下架转上架 11、促销活动下架更换商品;12、直接下架 :
        /// </summary>
        public int adjustMode { get; set; }
        /// <summary>
        /// UPC编码
        /// </summary>
        public string upcCode { get; set; }
        /// <summary>
        /// 商品标准UPC编码
        /// </summary>
        public long skuStorePrice { get; set; }
        /// <summary>
        /// 成本价
        /// </summary>
        public long skuCostPrice { get; set; }
        /// <summary>
        /// 优惠类型10016：限时送货上门 30001：Pop商家满减
        /// </summary>
        public int promotionType { get; set; }
        /// <summary>
        /// 供应商信息
        /// </summary>
        public string supplyName { get; set; }
        ///税率
        public string skuTaxRate { get; set; }

        /// <summary>
        /// Ties the line to the promotion identified by promotionType.
        /// </summary>
        public long promotionId { get; set; }

        /// <summary>
        /// Related SKUs, kept as one unparsed string.
        /// </summary>
        public string relatedSkus { get; set; }
        /// <summary>
        /// 单个商品的重量(单位：kg)
        /// </summary>
        public decimal skuWeight { get; set; }
        /// <summary>
        /// 商品餐盒费
        /// </summary>
        public long canteenMoney { get; set; }
        /// <summary>
        /// 优惠信息
        /// </summary>
        public List<JdOrderDiscount> discount { get; set; }
    }

    /// <summary>
    /// One discount entry; skuIds lists the products it applies to.
    /// </summary>
    public class JdOrderDiscount
    {
        /// <summary>
        /// 订单号
        /// </summary>
        public long orderId { get; set; }
        /// <summary>
        /// 调价单号
        /// </summary>
        public long adjustId { get; set; }
        /// <summary>
        /// skuId
        /// </summary>
        public string[] skuIds { get; set; }
        /// <summary>
        /// 优惠类型
        /// </summary>
        public int discountType { get; set; }
        /// <summary>
        /// 优惠组成类型
        /// </summary>
        public int discountDetailType { get; set; }
        /// <summary>
        /// 优惠码
        /// </summary>
        public string discountCode { get; set; }
        /// <summary>
        /// 优惠金额
        /// </summary>
        public long discountPrice { get; set; }
    }
}
