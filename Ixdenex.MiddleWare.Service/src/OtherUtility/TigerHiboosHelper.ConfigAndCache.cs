/*
 * Holds the settings, runtime cache, order-conversion result and item-unit record that
 * TigerHiboosHelper uses. Building a HiboosConfig loads its settings from an XML file at once.
 * HiboosCache keeps code lookup maps, a reference to a HiboosConfig and state flags, and sets the
 * headquarters flag from the client service type when it is created. OrderConvertResult carries
 * either a converted sheet or an error message, plus the items found in the order.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Ixdenex.MiddleWare.Business;
using System.Security.Cryptography;
using Ixdenex.MiddleWare.Models;
using Newtonsoft.Json;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    /// <summary>
    /// 嗨铺网络零售商品对接服务
    /// 支持仓库接单
    /// </summary>
    public static partial class TigerHiboosHelper
    {
        partial class HiboosConfig
        {
            /// <summary>
            /// 应用ID,此ID在下单、获取售后单、同步商品接口时需要使用的，具体请看接口文档 （必填）
            /// </summary>
            public string AppId { get; set; }

            /// <summary>
            /// 应用密钥，通过appkey和appsecret对请求参数使用MD5规则加密生成sign请求参数，具体请看接口文档（必填）
            /// </summary>
            public string AppSecrect { get; set; }

            /// <summary>
            /// 是否使用http接口(否则使用https)
            /// </summary>
            public bool UseHttp { get; set; }

            /// <summary>
            /// 排除下载的商品类别（格式为：{配送类别，商品类型，商品分类}）
            /// </summary>
            public string[] ExcludeClasses { get; set; }

            /// <summary>
            /// 本地Tiger服务端向服务中心上报数据的相隔时间（单位：分钟）
            /// </summary>
            public int SyncPeriodMin { get; set; }

            /// <summary>
            /// 本地Taber服务端向服务中心下载数据的相隔时间（单位：分钟）
            /// </summary>
            public int QueryPeriodMin { get; set; }

            /// <summary>
            /// 商品同步的分级参数（介于1~9之间）
            /// </summary>
            public int ClassTiers { get; set; }

            /// <summary>
            /// 商品同步时的价格类型(0=进货价,1=最低售价,2=批发价,3=批次平均价,4=零售价,5=配送价)
            /// </summary>
            public int PriceType { get; set; }

            /// <summary>
            /// 是否同步特价商品信息
            /// </summary>
            public int SyncSpecialPrice { get; set; }

            /// <summary>
            /// 需要进行特价商品信息同步的类别
            /// </summary>
            public string[] SpecialPriceClasses { get; set; }

            /// <summary>
            /// 订单类型为订单核销的订单，导入传胜后直接核销
            /// </summary>
            public bool OrderAutoWriteOff { get; set; }

            /// <summary>
            /// 外卖订单使用的代金券生成的仅出货明细
            /// </summary>
            public string FeeReturnOnlyWriteOffItem { get; set; }


            /// <summary>
            /// 拼多多订单使用实收金额
            /// </summary>
            public bool UseSettleAmountAsOrderTotal { get; set; }

            /// <summary>
            /// 对接应用标记(0=嗨铺应用,1=美团、京东平台应用)
            /// </summary>
            public bool OpenFlag { get; set; }

            /// <summary>
            /// 是否使用测试通道(总部下载)
            /// </summary>
            public bool TestChannel { get; set; }

            /// <summary>
            /// 是否启用调试日志
            /// </summary>
            public bool EnabledDebugLog { get; set; }

            /// <summary>
            /// 暂停当前嗨铺对接
            /// </summary>
            public bool PauseFlag { get; set; }

            /// <summary>
            /// 同步成本
            /// </summary>
            public bool SyncCost { get; set; }

            /// <summary>
            /// 上传非标品商品
            /// </summary>
            public bool UploadNonstandardItems { get; set; }

            /// <summary>
            /// Nullable, so it can hold no time at all, unlike the int settings, which fall back to
            /// zero when unset.
            /// </summary>
            public DateTime? PrevSyncTime_Items { get; set; }

            /// <summary>
            /// 对接VIP渠道时的单据起始编号(出货)
            /// </summary>
            public int StockSync_SaleflowNo { get; set; }

            /// <summary>
            /// 对接VIP渠道时的单据起始编号(进货)
            /// </summary>
            public int StockSync_InoutflowNo { get; set; }

            /// <summary>
            /// Nullable for the same reason as PrevSyncTime_Items; it starts as null unless the XML
            /// load sets it.
            /// </summary>
            public DateTime? PrevSyncTime_Prices { get; set; }

            /// <summary>
            /// The only array setting given a default; ExcludeClasses and SpecialPriceClasses start
            /// as null.
            /// </summary>
            public string[] OnlineBranches { get; set; }

            public HiboosConfig()
            {
                // Set before the XML load, so OnlineBranches is an empty array rather than null if
                // the load assigns nothing to it.
                this.OnlineBranches = new string[] { };
                // Runs inside the constructor, so each new HiboosConfig reads the file; settings
                // the load leaves alone keep their defaults of false, 0 or null.
                this.InitFromXmlFile(this);
            }
        }

        partial class HiboosCache
        {
            /// <summary>
            /// A public field the constructor does not create, so it stays null until something
            /// assigns a dictionary.
            /// </summary>
            public Dictionary<string, string> Classes;

            /// <summary>
            /// Like Classes, this map is not created here and is null on a new cache.
            /// </summary>
            public Dictionary<string, int> WeightMaps;

            public bool IsHeadquater { get; set; }

            /// <summary>
            /// No shown code sets this, so a new cache has it false.
            /// </summary>
            public bool IsDistributed { get; set; }

            /// <summary>
            /// Not assigned by the constructor; a new cache has no config until one is attached.
            /// </summary>
            public HiboosConfig Config { get; set; }

            public bool IxdenexServiceValid { get; set; }

            /// <summary>
            /// A new cache has Config, Classes and WeightMaps all null.
            /// </summary>
            public HiboosCache()
            {
                // Any nonzero service type, for example 1 or 2, counts as headquarters; only 0
                // leaves IsHeadquater false.
                if (ClientModelService.ClientInfo.ServiceType != 0)
                {
                    this.IsHeadquater = true;
                }
                // Every new cache starts with the service marked valid.
                this.IxdenexServiceValid = true;
            }
        }

        /// <summary>
        /// A value type, so default(OrderConvertResult) has Succed false and Sheet, ErrorMsg and
        /// ItemDic all null.
        /// </summary>
        struct OrderConvertResult
        {
            /// <summary>
            /// 转换是否成功
            /// </summary>
            public bool Succed { get; set; }

            /// <summary>
            /// 转换成功则包含该成员
            /// </summary>
            public W82CoBigBuySheet Sheet { get; set; }

            /// <summary>
            /// 转换失败则包含该成员
            /// </summary>
            public string ErrorMsg { get; set; }

            /// <summary>
            /// 订单中包含的商品
            /// </summary>
            public Dictionary<string, ItemUnitInfo> ItemDic { get; set; }
        }

        partial class ItemUnitInfo
        {
            /// <summary>
            /// All four fields are strings with no initial value, so any field that is never set
            /// stays null.
            /// </summary>
            public string item_no { get; set; }
            public string item_name { get; set; }
            public string unit_no { get; set; }
            public string bind_flag { get; set; }
        }
    }
}
