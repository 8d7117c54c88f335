using System;
using System.Collections.Generic;

namespace Ixdenex.TOBPService.Client.Abstracts.ApiModels
{
    /// <summary>
    /// Common response head; code is a string here.
    /// </summary>
    public class JDResponseBase
    {
        public string code { get; set; }
        public string msg { get; set; }
        public bool success { get; set; }
    }

    /// <summary>
    /// Response whose payload is under data.
    /// </summary>
    public class JDResponseData<T> : JDResponseBase
    {
        public T data { get; set; }
    }

    /// <summary>
    /// Response whose payload is under result, unlike data in JDResponseData.
    /// </summary>
    public class JDBizResponseData<T>
    {
        public bool success { get; set; }
        public string code { get; set; }
        public string msg { get; set; }
        public T result { get; set; }
    }




    /// <summary>
    /// One page of SPUs; pass searchAfterSpuId into the next request to get the following page.
    /// </summary>
    public class JingDongSpuQueryResponse
    {
        /// <summary>
        /// 总数
        /// </summary>
        public int count { get; set; }

        /// <summary>
        /// 下次请求的指针
        /// </summary>
        public string searchAfterSpuId { get; set; }

        /// <summary>
        /// SPU列表
        /// </summary>
        public List<JingDongSpuInfo> result { get; set; }
    }

    /// <summary>
    /// Its own result list of SKUs hides the inherited result of the same type, so which one is
    /// filled depends on how it is deserialized and accessed.
    /// </summary>
    public class JingDongSkuQueryResponse : JDBizResponseData<JingDongSkuQueryResponse>
    {
        /// <summary>
        /// 总数
        /// </summary>
        public int count { get; set; }


        /// <summary>
        /// 下次请求的指针
        /// </summary>
        public string searchAfterSkuId { get; set; }


        /// <summary>
        /// SKU列表
        /// </summary>
        public List<JingDongSkuInfo> result { get; set; }
    }

    /// <summary>
    /// SPU with its SKUs; spuId is an int while SKU ids elsewhere are long or string.
    /// </summary>
    public class JingDongSpuInfo
    {
        /// <summary>
        /// 京东SPUId
        /// </summary>
        public int spuId { get; set; }

        /// <summary>
        /// 商家SPU编码
        /// </summary>
        public string outSpuId { get; set; }


        /// <summary>
        /// 京东SPU名称
        /// </summary>
        public string spuName { get; set; }
        /// <summary>
        /// 供应商Id
        /// </summary>
        public string supplierId { get; set; }
        /// <summary>
        /// 门店分类id列表
        /// </summary>
        public long[] shopCategories { get; set; }
        /// <summary>
        /// 京东分类Id
        /// </summary>
        public long categoryId { get; set; }
        /// <summary>
        /// 京东品牌Id
        /// </summary>
        public long brandId { get; set; }
        /// <summary>
        /// SPU名称锁定状态
        /// </summary>
        public int fixedStatus { get; set; }
        /// <summary>
        /// 多种尺寸的图片URL
        /// </summary>
        public string[] images { get; set; }
        /// <summary>
        /// 商品详情-PC端
        /// </summary>
        public string productDesc { get; set; }
        /// <summary>
        /// 是否查看佐证图片 0-不强制 1-强制
        /// </summary>
        public int ifViewDesc { get; set; }
        /// <summary>
        /// 控制配送方式 0-支持全国配送 1-不支持全国配送
        /// </summary>
        public int singleNoDelivery { get; set; }
        /// <summary>
        /// 所属SKU列表
        /// </summary>
        public List<JingDongSkuMainNewDTO> skuMainInfo { get; set; }
    }
    /// <summary>
    /// SPU信息
    /// </summary>
    public class JingDongSkuMainNewDTO
    {
        /// <summary>
        /// 京东skuId（选择绑定标品或选择绑定自创商品 之后会更新）
        /// </summary>
        public string skuId { get; set; }
        /// <summary>
        /// sku名称
        /// </summary>
        public string skuName { get; set; }
        /// <summary>
        /// 商家sku编码
        /// </summary>
        public string outSkuId { get; set; }
        /// <summary>
        /// SKU名称锁定状态
        /// </summary>
        public int fixedStatus { get; set; }
        /// <summary>
        /// 多种尺寸的图片URL
        /// </summary>
        public string[] images { get; set; }
        /// <summary>
        /// 商品详情-PC端
        /// </summary>
        public string productDesc { get; set; }
        /// <summary>
        /// 价格，单位分，传长整型
        /// </summary>
        public long skuPrice { get; set; }
        /// <summary>
        /// 单个商品的重量，单位千克，最多保留三位小数
        /// </summary>
        public decimal weight { get; set; }
        /// <summary>
        /// UPC编码,请传入国支持的编码类型-包含1⾏13列EAN/UPC编码, 商品UPC码与国际标准UPC码相同
        /// </summary>
        public string upcCode { get; set; }
        /// <summary>
        /// 餐盒加⼯费/打包费，单位分
        /// </summary>
        public decimal? packageFee { get; set; }
        /// <summary>
        /// 商品售卖限购数量
        /// </summary>
        public int? limitPurchaseNum { get; set; }
    }





    /// <summary>
    /// Same shape as MeituanStockConfig.
    /// </summary>
    public class JingDongStockConfig
    {
        /// <summary>
        /// 是否重置库存
        /// </summary>
        public bool reset { get; set; }
        /// <summary>
        /// 虚拟库存商品类型，1:原料 2:生熟同款 3:包装材料
        /// </summary>
        public int[] type { get; set; }
        /// <summary>
        /// 是否限制开售
        /// </summary>
        public bool limit_open_sync_stock { get; set; }


        /// <summary>
        /// 开售时间,格式 "hour:minute
        /// </summary>
        public string schedule { get; set; }

        /// <summary>
        /// 是否次日开售
        /// </summary>
        public bool sync_next_day { get; set; }

        /// <summary>
        /// 开售后设置的库存值
        /// </summary>
        public int sync_count { get; set; }
    }

    /// <summary>
    /// SKU
    /// </summary>
    public class JingDongSkuInfo
    {
        /// <summary>
        /// SKU 唯一标识
        /// </summary>
        public long skuId { get; set; }
        /// <summary>
        /// 商家skuId编码
        /// </summary>
        public string outSkuId { get; set; }
        /// <summary>
        /// 分类id
        /// </summary>
        public long categoryId { get; set; }
        /// <summary>
        /// 品牌id
        /// </summary>
        public long brandId { get; set; }
        /// <summary>
        /// 商家分类id列表
        /// </summary>
        public long[] shopCategories { get; set; }
        /// <summary>
        /// sku名称
        /// </summary>
        public string skuName { get; set; }
        /// <summary>
        /// sku简介（广告词）
        /// </summary>
        public string slogan { get; set; }
        /// <summary>
        /// 长，单位毫米
        /// </summary>
        public int length { get; set; }

        /// <summary>
        /// 宽，单位毫米
        /// </summary>
        public int wide { get; set; }

        /// <summary>
        /// 高，单位毫米
        /// </summary>
        public int high { get; set; }
        /// <summary>
        /// 单个商品的重量，单位千克，最多保留三位小数
        /// </summary>
        public decimal weight { get; set; }
        /// <summary>
        /// UPC编码,请传入国支持的编码类型-包含1⾏13列EAN/UPC编码, 商品UPC码与国际标准UPC码相同
        /// </summary>
        public string upcCode { get; set; }
        /// <summary>
        /// 固定下柜的状态
        /// 0 – 未冻结操作
        /// 1 – 固定上柜
        /// 2 – 固定下柜
        /// </summary>
        public int fixedStatus { get; set; }
        /// <summary>
        /// 1：固定下柜，到时间时自动转为上柜，时间格式：yyyy-MM-dd HH:mm:ss2：直接转为上柜,不限制时间
        /// </summary>
        public System.DateTime? fixedDownTime { get; set; }

        /// <summary>
        /// 当天生产前缀标
        /// </summary>
        public string prefixKey { get; set; }

        /// <summary>
        /// 当天生产前缀标开始时间
        /// </summary>
        public System.DateTime? preKeyStartTime { get; set; }
        /// <summary>
        /// 当天生产前缀标结束时间
        /// </summary>
        public System.DateTime? preKeyEndTime { get; set; }
        /// <summary>
        /// 商品广告词开始时间
        /// </summary>
        public DateTime? sloganStartTime { get; set; }
        /// <summary>
        /// 商品广告词结束时间
        /// </summary>
        public System.DateTime? sloganEndTime { get; set; }
        /// <summary>
        /// 是否易碎，0否，1是
        /// </summary>
        public int isBreakable { get; set; }
        /// <summary>
        /// 养护储存方式:1：冷藏 2：冷冻 3：常温 4：加工食品 5保鲜食品  6：传统特产 99 其他 
        /// </summary>
        public string transportAttribute { get; set; }
        /// <summary>
        /// 液体状态:0否 1是
        /// </summary>
        public string liquidStatue { get; set; }
        /// <summary>
        /// 是否处方药:  0否 1是
        /// </summary>
        public string prescripition { get; set; }
        /// <summary>
        /// 量热比值
        /// </summary>
        public string highSingularValue { get; set; }
        /// <summary>
        /// 配送城市范围:1本市;2本省;3全国;
        /// </summary> 
        public long[] sellCities { get; set; }
        /// <summary>
        /// 筒装卷等核算的super ID
        /// </summary>
        public long superId { get; set; }
        /// <summary>
        /// 固化属性id
        /// </summary>
        public string saleAttrValueId { get; set; }
        /// <summary>
        /// ⾃定义属性名称
        /// </summary>
        public string saleAttrValueName { get; set; }
        /// <summary>
        /// sku特殊标识：
        /// 1，EFE产品称重
        /// 2，SC产品、需冷运输
        /// 3，生鲜产品、需冷运输
        /// 4，PB产品、商标为生鲜类
        /// 5，药店、疫苗特殊冷藏
        /// 6，药店、易燃易爆
        /// </summary>
        public int[] businessMark { get; set; }
        /// <summary>
        /// 商品售卖限购数量
        /// </summary>
        public int limitPurchaseNum { get; set; }
    }
}
