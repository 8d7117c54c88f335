using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain.Kdn
{
    /// <summary>
    /// ESC配送平台门店信息采集实体类
    /// </summary>
    public class EscDeliveryPlatStore
    {
        /// <summary>
        /// 租户ID - 采用字符串类型存储
        /// </summary>
        public string TenantId { get; set; }= string.Empty;

        /// <summary>
        /// 门店编码
        /// </summary>
        public string StoreCode { get; set; }

        /// <summary>
        /// 门店名称
        /// </summary>
        public string StoreName { get; set; }

        /// <summary>
        /// 门店主营
        /// </summary>
        public string StoreGoodsType { get; set; }

        /// <summary>
        /// 门店所在省
        /// </summary>
        public string ProvinceName { get; set; }

        /// <summary>
        /// 门店所在市
        /// </summary>
        public string CityName { get; set; }

        /// <summary>
        /// 门店所在地区
        /// </summary>
        public string AreaName { get; set; }

        /// <summary>
        /// 门店地址
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// 地址坐标类型
        /// </summary>
        public int LbsType { get; set; }

        /// <summary>
        /// 经度
        /// </summary>
        public double Longitude { get; set; }

        /// <summary>
        /// 纬度
        /// </summary>
        public double Latitude { get; set; }

        /// <summary>
        /// 创建人ID
        /// </summary>
        public string CreatorId { get; set; }= string.Empty;

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; } = DateTime.Now;

        /// <summary>
        /// 修改人ID
        /// </summary>
        public string ModifierId { get; set; }= string.Empty;

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime ModifyTime { get; set; } = DateTime.Now;

        /// <summary>
        /// 快递鸟门店编码
        /// </summary>
        public string KdnStoreCode { get; set; } = string.Empty;

        /// <summary>
        /// 门店联系人姓名
        /// </summary>
        public string ContactName { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; } = string.Empty;

        /// <summary>
        /// 固定电话
        /// </summary>
        public string Phone { get; set; } = string.Empty;

        /// <summary>
        /// 开始营业时间
        /// </summary>
        public string StartBusinessTime { get; set; }

        /// <summary>
        /// 结束营业时间
        /// </summary>
        public string EndBusinessTime { get; set; }

        /// <summary>
        /// 身份证号
        /// </summary>
        public string IdCard { get; set; }

        /// <summary>
        /// 身份证姓名
        /// </summary>
        public string IdCardName { get; set; }

        /// <summary>
        /// 门店统一社会信用代码
        /// </summary>
        public string CreditCode { get; set; }

        /// <summary>
        /// 生产经营许可证图片类型：1-食品类 2-医疗器械类 3-二类医疗器械类 4-烟草零售类 5-医疗机构类 6-药品类
        /// </summary>
        public int? AttachType { get; set; }

        /// <summary>
        /// 身份证正面照
        /// </summary>
        public string IdCardFront { get; set; }

        /// <summary>
        /// 身份证反面照
        /// </summary>
        public string IdCardBack { get; set; }

        /// <summary>
        /// 营业执照
        /// </summary>
        public string License { get; set; }

        /// <summary>
        /// 门店照
        /// </summary>
        public string ShopPicture { get; set; }

        /// <summary>
        /// 营业执照手持照
        /// </summary>
        public string HandheldLicencePic { get; set; }

        /// <summary>
        /// 食品经营许可证照片
        /// </summary>
        public string FoodLicensePic { get; set; } = string.Empty;

        /// <summary>
        /// 第一类医疗器械经营许可证照片
        /// </summary>
        public string MedicalEquipmentLicensePic { get; set; }= string.Empty;

        /// <summary>
        /// 第二类医疗器械经营备案凭证照片
        /// </summary>
        public string SecondMedicalEquipmentLicensePic { get; set; } = string.Empty;

        /// <summary>
        /// 烟草销售许可证照片
        /// </summary>
        public string TabacooLicensePic { get; set; } = string.Empty;

        /// <summary>
        /// 医疗机构执业许可证照片
        /// </summary>
        public string MedicalInstitutionLicensePic { get; set; } = string.Empty;

        /// <summary>
        /// 药品经营许可证照片
        /// </summary>
        public string MedicineLicensePic { get; set; } = string.Empty;

        /// <summary>
        /// 快递鸟growpack品牌编码
        /// </summary>
        public string KdnBrandCode { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; } = string.Empty;

        /// <summary>
        /// 区域
        /// </summary>
        public string Region { get; set; } = string.Empty;


        /// <summary>
        /// Has no JsonProperty, so Newtonsoft.Json reads and writes it under its own name,
        /// "coordinate". It defaults to null, unlike Region above.
        /// </summary>
        public string coordinate { get; set; }

        /// <summary>
        /// Defaults to null, so callers must check it before enumerating.
        /// </summary>
        public string[] RegionArea { get; set; }

    }

    /// <summary>
    /// 门店上传返回
    /// </summary>
    public class KdnShopResponse: EscDeliveryPlatStore
    {
        /// <summary>
        /// 文件列表
        /// </summary>
        public List<KdnFile> KdnFiles { get; set; }
    }

    /// <summary>
    /// The lowercase property names match the JSON keys as they are, because there is no
    /// JsonProperty mapping.
    /// </summary>
    public class KdnFile
    {
        /// <summary>
        /// 文件地址
        /// </summary>
        public string url { get; set; }
        /// <summary>
        /// 上传引用
        /// </summary>
        public string path { get; set; }
        /// <summary>
        ///  临时id
        /// </summary>
        public string tempId { get; set; }
    }

    /// <summary>
    /// KDN配置项
    /// </summary>
    public class KDNOption
    {
        /// <summary>
        /// 客户编码
        /// </summary>
        public string CustomerCode { get; set; } = string.Empty;

        /// <summary>
        /// 签约应用数据秘钥
        /// </summary>
        public string AppKey { get; set; } = string.Empty;

        /// <summary>
        /// 产品类型编码
        /// </summary>
        public string ProductTypeCode { get; set; } = string.Empty;

        /// <summary>
        /// 融合快递评估运力编码
        /// </summary>
        public string IntraCode { get; set; } = string.Empty;

        /// <summary>
        /// 访问 ID 
        /// 快递鸟提供
        /// </summary>
        public string EBusinessID { get; set; } = string.Empty;


        /// <summary>
        /// 访问 Key
        /// 快递鸟提供
        /// </summary>
        public string EAPIKey { get; set; } = string.Empty;
    }

    /// <summary>
    /// 快递鸟API返回命令
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class KdnApiResponse<T>
    {
        /// <summary>
        /// 100表示接口请求成功，不表示工单请求成功
        /// </summary>
        public int ResultCode { get; set; }

        /// <summary>
        /// 返回结果原因
        /// </summary>
        public string Reason { get; set; }

        /// <summary>
        /// 接口请求时间
        /// </summary>
        public string ResponseTime { get; set; }

        /// <summary>
        /// 业务返回数据内容
        /// </summary>
        public T Data { get; set; }

        /// <summary>
        /// 快递鸟100代表请求成功
        /// </summary>
        public bool IsSuccess => ResultCode == 100;
    }

    /// <summary>
    /// 接口推送仅推送接口状态，具体工单业务状态需通过【工单轨迹】接口获取。
    /// </summary>
    public class Kdncallback
    {
        /// <summary>
        /// 变更单号
        /// </summary>
        public string customerCode { get; set; }

        /// <summary>
        /// 推送类型
        /// 6001：门店状态推送
        /// 6002：门店图片上传进度推送
        /// </summary>
        public int interfaceType { get; set; }

        /// <summary>
        /// 数据签名
        /// </summary>
        public string dataSign { get; set; }

        /// <summary>
        /// 推送的消息体
        /// </summary>
        public Dictionary<string, object> requestData { get; set; }
    }

    /// <summary>
    /// 门店创建请求参数
    /// </summary>
    public class StoreCreateData
    {
        /// <summary>
        /// 门户系统的门店编码(tbl_escdeliveryplatstore)
        /// </summary>
        public string StoreCode { get; set; }

        /// <summary>
        /// 快递系统的门店编码
        /// </summary>
        public string KdnStoreCode { get; set; }

        /// <summary>
        /// 门店状态:0-创建成功,1-待审核,2-审核通过,3-审核不通过,4-失效
        /// </summary>
        public int KdnStoreStatus { get; set; }

        /// <summary>
        /// 返回描述
        /// </summary>
        public string Desc { get; set; }
    }

    /// <summary>
    /// 门店更新请求返回
    /// </summary>
    public class StoreUpdateData: StoreCreateData
    {

    }

    /// <summary>
    /// 图片上传请求返回
    /// </summary>
    public class ImageUploadData
    {
        /// <summary>
        /// 上传的反馈Code(E123456)
        /// </summary>
        public string ImageHash { get; set; }
    }

    /// <summary>
    /// 门店状态推送
    /// </summary>
    public class StoreData
    {
        /// <summary>
        /// 门户系统的门店编码(tbl_escdeliveryplatstore)
        /// </summary>
        public string StoreCode { get; set; }

        /// <summary>
        /// 快递鸟的门店编码(tbl_escdeliveryplatstore)
        /// </summary>
        public string KdnStoreCode { get; set; }

        /// <summary>
        /// 推送的门店信息list，不同intraCode代表不同类型的运力；一个门店可能开通多个物流供应商的多个运力类型，因此每种运力类型都有对应的门店状态
        /// </summary>
        public List<StoreDetail> StoreDetail { get; set; }
    }

    /// <summary>
    /// 推送的门店审核状态
    /// </summary>
    public class StoreDetail
    {
        /// <summary>
        /// 融合快递评估运力编码：E1000-美团-专送
        /// </summary>
        public string IntraCode { get; set; }

        /// <summary>
        /// 融合快递评估运力编码名称：E1000-美团-专送:美团-专送
        /// </summary>
        public string IntraName { get; set; }

        /// <summary>
        /// 门店状态:0-创建成功,1-待审核,2-审核通过,3-审核不通过,4-失效
        /// </summary>
        public int StoreStatus { get; set; }

        /// <summary>
        /// 门店状态说明:0-创建成功,1-待审核,2-审核通过,3-审核不通过,4-失效
        /// </summary>
        public string StoreStatusName { get; set; }

        /// <summary>
        /// 当门店为审核不通过，且egisterSourceId来源是融合快递平台时返回的门店拒绝原因字段，来自物流运力的门店对接请联系相应的客服人员核实真实原因
        /// </summary>
        public string OperationFailReason { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public string UpdateTime { get; set; }
    }

    /// <summary>
    /// 创建Kdn配送订单请求参数
    /// </summary>
    public class CreateKdnOrderRequest: PreCreateKdnOrderRequest
    {
        /// <summary>
        /// 调用方的订单编码
        /// </summary>
        [JsonProperty("orderCode")]
        public string OrderCode { get; set; }

        /// <summary>
        ///  订单来源平台的外部编号
        /// </summary>
        [JsonProperty("extOrderCode")]
        public string ExtOrderCode { get; set; }

        /// <summary>
        ///  提货码，一般由美团提供
        /// </summary>
        [JsonProperty("pickupCode")]
        public string PickupCode { get; set; }

        /// <summary>
        ///  运力是否需要骑手核验取货码 0不需要 1需要
        /// </summary>
        [JsonProperty("verifyFetchCode")]
        public int? VerifyFetchCode { get; set; }

        /// <summary>
        ///  运力是否需要骑手核验配送码 0不需要 1需要
        /// </summary>
        [JsonProperty("verifySignCode")]
        public int? VerifySignCode { get; set; }

        /// <summary>
        ///  备注
        /// </summary>
        [JsonProperty("remark")]
        public string Remark { get; set; }

        /// <summary>
        ///  订单通知回调地址
        /// </summary>
        [JsonProperty("notifyUrl")]
        public string NotifyUrl { get; set; }

        /// <summary>
        ///  kdn预订单编号
        /// </summary>
        [JsonProperty("kdnPreOrderCode")]
        public string KdnPreOrderCode { get; set; }
    }

    /// <summary>
    /// 创建Kdn配送订单的返回值
    /// </summary>
    public class CreateOrderData
    {
        /// <summary>
        ///  快递鸟订单编码
        /// </summary>
        [JsonProperty("kdnOrderCode")]
        public string KdnOrderCode { get; set; }

        /// <summary>
        ///  调用方订单编码
        /// </summary>
        [JsonProperty("orderCode")]
        public string OrderCode { get; set; }

        /// <summary>
        ///  预约类型，0-非预约，1-预约
        /// </summary>
        [JsonProperty("appointmentType")]
        public int AppointmentType { get; set; }

        /// <summary>
        ///  预约送达时间/预约打印时间
        /// </summary>
        [JsonProperty("appointmentTime")]
        public string AppointmentTime { get; set; }

        /// <summary>
        ///  实际发单重量
        /// </summary>
        [JsonProperty("totalWeight")]
        public double TotalWeight { get; set; }
    }

    /// <summary>
    /// 预创建Kdn配送的返回值
    /// </summary>
    public class PreCreateKdnOrderRequest
    {
        /// <summary>
        ///  门店订单业务类型 1外卖订单(默认) 2超市订单 3水果订单
        ///  4药品订单 5鲜花订单 6蛋糕订单 7鞋服订单 9其它
        /// </summary>
        [JsonProperty("storeBusinessType")]
        public int StoreBusinessType { get; set; }

        /// <summary>
        ///  调用方门店编码
        /// </summary>
        [JsonProperty("storeCode")]
        public string StoreCode { get; set; }

        /// <summary>
        ///  调用方商家编码
        /// </summary>
        [JsonProperty("merchantCode")]
        public string MerchantCode { get; set; }

        /// <summary>
        ///  调用方商家名称
        /// </summary>
        [JsonProperty("merchantName")]
        public string MerchantName { get; set; }

        /// <summary>
        ///  产品类型编码
        /// </summary>
        [JsonProperty("productTypeCode")]
        public string ProductTypeCode { get; set; }

        /// <summary>
        ///  融合快递评估运力编码
        /// </summary>
        [JsonProperty("intraCode")]
        public string IntraCode { get; set; }

        /// <summary>
        ///  预约类型，0-非预约，1-预约
        /// </summary>
        [JsonProperty("appointmentType")]
        public int AppointmentType { get; set; }

        /// <summary>
        ///  预约送达时间/预约打印时间
        /// </summary>
        [JsonProperty("appointmentTime")]
        public string AppointmentTime { get; set; }

        /// <summary>
        ///  预计送达时间
        /// </summary>
        [JsonProperty("expectDeliveryTime")]
        public string ExpectDeliveryTime { get; set; }

        /// <summary>
        ///  交通工具 1-摩托车 2-电动车 3-汽车 4-步行
        /// </summary>
        [JsonProperty("travelWay")]
        public int TravelWay { get; set; }

        /// <summary>
        ///  配送方式，0-立即送，1-次日按时达, 2-隔日按时达
        /// </summary>
        [JsonProperty("deliveryType")]
        public int DeliveryType { get; set; }

        /// <summary>
        ///  地址坐标类型1-火星，其它-百度(默认)
        /// </summary>
        [JsonProperty("lbsType")]
        public int LbsType { get; set; }

        /// <summary>
        ///  当运力为达达时需要填写的物品类型(selectgoodstype)
        /// </summary>
        [JsonProperty("goodsType")]
        public int GoodsType { get; set; }

        /// <summary>
        ///  仅健身器材需要
        /// </summary>
        [JsonProperty("goodsNum")]
        public int GoodsNum { get; set; }

        /// <summary>
        ///  商品总重量，单位kg
        /// </summary>
        [JsonProperty("totalWeight")]
        public double TotalWeight { get; set; }

        /// <summary>
        ///  商品总体积，单位米
        /// </summary>
        [JsonProperty("totalVolume")]
        public double TotalVolume { get; set; }

        /// <summary>
        ///  是否已保价，1-是，0-否(MT专送)
        /// </summary>
        [JsonProperty("insured")]
        public int Insured { get; set; }

        /// <summary>
        ///  配送物品价格
        /// </summary>
        [JsonProperty("declaredValue")]
        public double? DeclaredValue { get; set; }

        /// <summary>
        ///  订单备注
        /// </summary>
        [JsonProperty("orderName")]
        public string OrderName { get; set; }

        /// <summary>
        ///  下单人电话号码
        /// </summary>
        [JsonProperty("orderMobile")]
        public string OrderMobile { get; set; }

        /// <summary>
        ///  下单人固定电话
        /// </summary>
        [JsonProperty("orderPhone")]
        public string OrderPhone { get; set; }

        /// <summary>
        ///  具体商品信息
        /// </summary>
        [JsonProperty("goodsList")]
        public List<GoodsItem> GoodsList { get; set; }

        /// <summary>
        ///  寄件人信息
        /// </summary>
        [JsonProperty("sender")]
        public Sender Sender { get; set; }

        /// <summary>
        ///  收件人信息
        /// </summary>
        [JsonProperty("receiver")]
        public Receiver Receiver { get; set; }

        /// <summary>
        ///  此订单配送费用估算最高值
        /// </summary>
        [JsonProperty("totalCostMax")]
        public double? TotalCostMax { get; set; }

        /// <summary>
        ///  此订单配送费用估算最低值
        /// </summary>
        [JsonProperty("totalCostMin")]
        public double? TotalCostMin { get; set; }

        /// <summary>
        ///  此sourceID值产品有分配,底层根据此参数值对应费用
        /// </summary>
        [JsonProperty("orderSouce")]
        public int? OrderSouce { get; set; }
    }

    /// <summary>
    /// 具体商品信息
    /// </summary>
    public class GoodsItem
    {
        /// <summary>
        ///  商品第三级类目编码
        /// </summary>
        [JsonProperty("categoryThree")]
        public string CategoryThree { get; set; }

        /// <summary>
        ///  商品名称
        /// </summary>
        [JsonProperty("goodsName")]
        public string GoodsName { get; set; }

        /// <summary>
        ///  商品单位,如件，ml，斤，kg等
        /// </summary>
        [JsonProperty("unit")]
        public string Unit { get; set; }

        /// <summary>
        ///  商品数量
        /// </summary>
        [JsonProperty("quantity")]
        public int Quantity { get; set; }

        /// <summary>
        ///  商品价格
        /// </summary>
        [JsonProperty("goodsPrice")]
        public double GoodsPrice { get; set; }
    }

    /// <summary>
    /// 地址信息
    /// </summary>
    public class AddressInfo
    {
        /// <summary>
        ///  地址省名称
        /// </summary>
        [JsonProperty("provinceName")]
        public string ProvinceName { get; set; }

        /// <summary>
        ///  地址市名称
        /// </summary>
        [JsonProperty("cityName")]
        public string CityName { get; set; }

        /// <summary>
        ///  地址区名称
        /// </summary>
        [JsonProperty("areaName")]
        public string AreaName { get; set; }

        /// <summary>
        ///  具体地址
        /// </summary>
        [JsonProperty("address")]
        public string Address { get; set; }

        /// <summary>
        ///  用户姓名
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        ///  用户手机号
        /// </summary>
        [JsonProperty("mobile")]
        public string Mobile { get; set; }

        /// <summary>
        ///  用户座机号
        /// </summary>
        [JsonProperty("phone")]
        public string Phone { get; set; }

        /// <summary>
        ///  地址经度
        /// </summary>
        [JsonProperty("longitude")]
        public string Longitude { get; set; }

        /// <summary>
        ///  地址纬度
        /// </summary>
        [JsonProperty("latitude")]
        public string Latitude { get; set; }
    }

    /// <summary>
    /// 寄件人信息
    /// </summary>
    public class Sender : AddressInfo
    {
        // 继承自AddressInfo，无额外属性
    }

    /// <summary>
    /// 收件人信息
    /// </summary>
    public class Receiver : AddressInfo
    {
        // 继承自AddressInfo，无额外属性
    }

    /// <summary>
    /// 预创建Kdn配送订单的返回值
    /// </summary>
    public class PreCreateOrderData
    {
        /// <summary>
        ///  融合快递平台返回的预下单编号(如:KDN1706000123)
        /// </summary>
        public string KdnPreOrderCode { get; set; }

        /// <summary>
        ///  融合快递评估运力编码(如:1197)
        /// </summary>
        public string IntraCode { get; set; }

        /// <summary>
        ///  关联产品类型(testmark)
        /// </summary>
        public int ProductType { get; set; }

        /// <summary>
        ///  预约送达时间/预约打印时间集合(AppointmentTimes)
        /// </summary>
        public List<AppointmentTime> AppointmentTimes { get; set; }

        /// <summary>
        ///  取货时间
        /// </summary>
        public string BeginTime { get; set; }

        /// <summary>
        ///  送货时间
        /// </summary>
        public string DeliveryTime { get; set; }

        /// <summary>
        ///  单量总重
        /// </summary>
        public double TotalWeight { get; set; }

        /// <summary>
        ///  总距离
        /// </summary>
        public double TotalDistance { get; set; }

        /// <summary>
        ///  订单总金额
        /// </summary>
        public double TotalAmount { get; set; }

        /// <summary>
        ///  实际总价格，内部商家是否补贴动态调整，可空
        /// </summary>
        public double ActualTotalFee { get; set; }

        /// <summary>
        ///  内部商家动态补贴价格，可空
        /// </summary>
        public double DynamicSubsidyAmount { get; set; }

        /// <summary>
        ///  正常订单费用，订单起步费+公里费
        /// </summary>
        public double NormalFee { get; set; }

        /// <summary>
        ///  订单起步价，美团的价格需要根据数据中来
        /// </summary>
        public double StartAmount { get; set; }

        /// <summary>
        ///  重量连续价格
        /// </summary>
        public double ContinuousWeightAmount { get; set; }

        /// <summary>
        ///  重量连续价格明细，可空
        /// </summary>
        public List<WeightInfo> ContinuousWeightInfoList { get; set; }

        /// <summary>
        ///  距离连续价格
        /// </summary>
        public double ContinuousDistanceAmount { get; set; }

        /// <summary>
        ///  距离连续价格明细，可空
        /// </summary>
        public List<DistanceInfo> ContinuousDistanceInfoList { get; set; }

        /// <summary>
        ///  时间段阶梯价
        /// </summary>
        public double SpecialTimeAmount { get; set; }

        /// <summary>
        ///  阶梯价格明细，可空
        /// </summary>
        public List<TimeInfo> SpecialTimeInfoList { get; set; }

        /// <summary>
        ///  额外费用
        /// </summary>
        public double AdditionAmount { get; set; }

        /// <summary>
        ///  额外费用，小费
        /// </summary>
        public string AdditionDesc { get; set; }

        /// <summary>
        ///  动态拒收费用，可空
        /// </summary>
        public double RejectFee { get; set; }

        /// <summary>
        ///  折扣后费用，可空
        /// </summary>
        public double DiscountFee { get; set; }

        /// <summary>
        ///  折扣信息
        /// </summary>
        public string DiscountInfoList { get; set; }

        /// <summary>
        ///  加价信息
        /// </summary>
        public double IncrementFee { get; set; }

        /// <summary>
        ///  加价详细
        /// </summary>
        public string IncrementFeeInfoList { get; set; }

        /// <summary>
        ///  保价费用
        /// </summary>
        public double InsuranceFee { get; set; }

        /// <summary>
        ///  调用相应运力返回时需要额外多一次接口请求才能获取数据
        /// 100表示成功获取数据
        /// 200 查不到预估价对应的关联数据
        /// 201 未获取到调用运力接口的token(非美团)
        /// 202 调用运力接口无数据返回(数据为空或者result错误)(非美团)
        /// 203 调用运力接口失败或者超时
        /// </summary>
        public int DataResultCode { get; set; }

        /// <summary>
        ///  返回较明细的描述，比如失败原因，查不到关联datatoken原因等
        /// </summary>
        public string Remark { get; set; }
    }

    /// <summary>
    /// 预约时间信息
    /// </summary>
    public class AppointmentTime
    {
        /// <summary>
        ///  开始时间
        /// </summary>
        public string StartTime { get; set; }

        /// <summary>
        ///  结束时间
        /// </summary>
        public string EndTime { get; set; }
    }

    /// <summary>
    /// 重量信息
    /// </summary>
    public class WeightInfo
    {
        /// <summary>
        ///  开始重量
        /// </summary>
        public double Start { get; set; }

        /// <summary>
        ///  是否包含开始重量 0不包含 1包含
        /// </summary>
        public int ContainStart { get; set; }

        /// <summary>
        ///  结束重量
        /// </summary>
        public double End { get; set; }

        /// <summary>
        ///  是否包含结束重量 0不包含 1包含
        /// </summary>
        public int ContainEnd { get; set; }

        /// <summary>
        ///  每公斤价格
        /// </summary>
        public double Price { get; set; }

        /// <summary>
        ///  计费金额
        /// </summary>
        public double Fee { get; set; }
    }

    /// <summary>
    /// 距离信息
    /// </summary>
    public class DistanceInfo
    {
        /// <summary>
        ///  开始距离
        /// </summary>
        public double Start { get; set; }

        /// <summary>
        ///  是否包含开始重量 0不包含 1包含
        /// </summary>
        public int ContainStart { get; set; }

        /// <summary>
        ///  结束距离
        /// </summary>
        public double End { get; set; }

        /// <summary>
        ///  是否包含结束重量 0不包含 1包含
        /// </summary>
        public int ContainEnd { get; set; }

        /// <summary>
        ///  每公里价格
        /// </summary>
        public double Price { get; set; }

        /// <summary>
        ///  计费金额
        /// </summary>
        public double Fee { get; set; }
    }

    /// <summary>
    /// 时间信息
    /// </summary>
    public class TimeInfo
    {
        /// <summary>
        ///  开始时间
        /// </summary>
        public string Start { get; set; }

        /// <summary>
        ///  是否包含开始时间 0不包含 1包含
        /// </summary>
        public int ContainStart { get; set; }

        /// <summary>
        ///  结束时间
        /// </summary>
        public string End { get; set; }

        /// <summary>
        ///  是否包含结束时间 0不包含 1包含
        /// </summary>
        public int ContainEnd { get; set; }

        /// <summary>
        ///  费用
        /// </summary>
        public double Fee { get; set; }
    }

    /// <summary>
    /// 订单取消请求参数
    /// </summary>
    public class PreCancelOrderRequest
    {
        /// <summary>
        ///  快递鸟订单编码
        /// </summary>
        [JsonProperty("kdnOrderCode")]
        public string KdnOrderCode { get; set; }

        /// <summary>
        ///  取消类型(应用端固定传 0)
        /// </summary>
        [JsonProperty("cancelType")]
        public int CancelType { get; set; }

        /// <summary>
        ///  取消原因码(应用端固定传值1001)
        /// </summary>
        [JsonProperty("cancelCode")]
        public int CancelCode { get; set; }

        /// <summary>
        ///  取消原因描述
        /// </summary>
        [JsonProperty("cancelReason")]
        public string CancelReason { get; set; }
    }

    /// <summary>
    /// 订单取消请求参数
    /// </summary>
    public class CancelOrderRequest: PreCancelOrderRequest
    {
        
    }

    /// <summary>
    /// 取消订单返回值
    /// </summary>
    public class CancelOrderData
    {
        /// <summary>
        ///  快递鸟订单编码
        /// </summary>
        [JsonProperty("kdnOrderCode")]
        public string KdnOrderCode { get; set; }

        /// <summary>
        ///  取消订单总费用
        /// </summary>
        [JsonProperty("totalFee")]
        public decimal TotalFee { get; set; }

        /// <summary>
        ///  取消订单费用详情列表
        /// </summary>
        [JsonProperty("feeDetail")]
        public List<CancelOrderFeeDetail> FeeDetail { get; set; }
    }

    /// <summary>
    /// 取消订单费用详情信息
    /// </summary>
    public class CancelOrderFeeDetail
    {
        /// <summary>
        ///  费用类型
        /// </summary>
        [JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        ///  费用类型
        /// </summary>
        [JsonProperty("fee")]
        public decimal Fee { get; set; }
    }

    /// <summary>
    /// 运单轨迹返回值
    /// </summary>
    public class KdnCourierTrackData
    {
        /// <summary>
        ///  快递鸟订单编码
        /// </summary>
        [JsonProperty("kdnOrderCode")]
        public string KdnOrderCode { get; set; }

        /// <summary>
        ///  配送骑手姓名
        /// </summary>
        [JsonProperty("courierName")]
        public string CourierName { get; set; }

        /// <summary>
        ///  配送骑手手机号码
        /// </summary>
        [JsonProperty("courierMobile")]
        public string CourierMobile { get; set; }

        /// <summary>
        ///  骑手头像
        /// </summary>
        [JsonProperty("headIcon")]
        public string HeadIcon { get; set; }

        /// <summary>
        ///  骑手当前配送单量
        /// </summary>
        [JsonProperty("orderCount")]
        public int? OrderCount { get; set; }

        /// <summary>
        ///  地址坐标系
        /// </summary>
        [JsonProperty("lbsType")]
        public int LbsType { get; set; }

        /// <summary>
        ///  预计送达时间
        /// </summary>
        [JsonProperty("estimateDeliveryTime")]
        public string EstimateDeliveryTime { get; set; }

        /// <summary>
        ///  配送道路类别
        /// </summary>
        [JsonProperty("roadType")]
        public int? RoadType { get; set; }

        /// <summary>
        ///  剩余配送距离,单位米
        /// </summary>
        [JsonProperty("distance")]
        public int? Distance { get; set; }

        /// <summary>
        ///  预计剩余配送时间,单位秒
        /// </summary>
        [JsonProperty("duration")]
        public int? Duration { get; set; }

        /// <summary>
        ///  骑手定位集合
        /// </summary>
        [JsonProperty("locations")]
        public List<KdnCourierLocation> Locations { get; set; }
    }

    /// <summary>
    /// 骑手定位实体
    /// </summary>
    public class KdnCourierLocation
    {
        /// <summary>
        ///  经度
        /// </summary>
        [JsonProperty("longitude")]
        public string Longitude { get; set; }

        /// <summary>
        ///  纬度
        /// </summary>
        [JsonProperty("latitude")]
        public string Latitude { get; set; }

        /// <summary>
        ///  上报时间
        /// </summary>
        [JsonProperty("uploadTime")]
        public string UploadTime { get; set; }
    }
}
