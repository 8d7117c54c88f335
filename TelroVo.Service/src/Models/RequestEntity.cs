/*
 * Shared enumerations for the service models. Most members have explicit numbers, so each name
 * maps to a fixed integer that reordering the declarations won't change. Payment methods also
 * carry Description attributes holding display names, readable by reflection through
 * System.ComponentModel.
 */
using System.ComponentModel;

namespace TelroVo.Service.Models
{
    /// <summary>
    /// No explicit numbers here, so success is 0 and logout is 4 by declaration order; reordering
    /// changes the values.
    /// </summary>
    public enum ResultType
    {
        success,
        error,
        info,
        warning,
        logout
    }
    /// <summary>
    /// The numbers jump from 3 to 9, so casting an int from 4 to 8 gives an unnamed value.
    /// </summary>
    public enum SoftwareProductType
    {
        Dtx = 1,//打印模式
        Htx = 2,//称重模式
        Lxtx = 3,
        Gallatra = 9,//新增的一些收银接口,在之前称重模式的基础上,新增一个模式值
        OCX = 10,
    }
    public enum SoftwareTradeEnum
    {
        Supermarket = 1,
        Fresh = 2,
        Restaurant = 3,
    }
    //级别：1->低端,2->中端,3->高端
    public enum SoftwareLevelEnum
    {
        LowVersion = 1,
        MediumVersion = 2,
        HighVersion = 3
    }
    //范围类型：1->单店,2->连锁
    public enum SoftwareRangeEnum
    {
        SingleShop = 1,
        ChainShop = 2,
    }
    public enum LoginTypeEnum
    {
        /// <summary>
        /// Erp is 0, the value an uninitialized field of this type holds.
        /// </summary>
        Erp = 0,
        Pos = 1
    }
    //控制类型：1->all软件强制更新 2->pos按终端控制
    public enum ControlTypeEnum
    {
        All = 1,
        Pos = 2,
    }

    public enum Language
    {
        ChineseSimple = 1,  //简体中文
        English = 2,    //english
    }

    //允许管理员切换的授权数据类型
    public enum AuthItemData
    {
        All = 0,
        ItemClass = 1,
        Supplier = 2,
        Counter = 3

    }

    /// <summary>
    /// Backed by byte, so every value must fit in 0–255; the first four members are powers of two,
    /// while Shoppe is 22.
    /// </summary>
    public enum AuthorizeType: byte
    {
        ItemClass = 1, //商品类别
        Customer = 2,
        Supplier = 4,
        Organiza = 8, //工作点
        Shoppe = 22
    }

    //支付方式枚举
    public enum PayTypeEnum
    {
        /// <summary>
        /// Each member's Description holds a Chinese display name; OtherPay jumps to 99, leaving
        /// 11–98 unnamed.
        /// </summary>
        [Description("现金")]
        Cash = 0,
        [Description("储值卡")]
        GiftCard = 1,
        [Description("支付宝")]
        Alipay = 2,
        [Description("微信")]
        WeChatPay = 3,
        [Description("银行卡")]
        BankCard = 4,
        [Description("电子购物券")]
        ElecCoupon = 5,
        [Description("纸质购物券")]
        PaperCoupon = 6,
        [Description("积分付款")]
        IntegralPay = 7,
        [Description("零钱包")]
        CoinBag = 8,
        [Description("商户结款")]
        PaySupplier = 9,
        [Description("乐刷支付")]
        LeShua = 10,
        [Description("其他")]
        OtherPay = 99,
    }

    //所有 组织机构的种类
    public enum OrganizeTypeData
    {
        All = 0,
        OrganizeArea = 1,
        OrganizeClass = 2,
        OrganizeGroup = 3,
        OrganizeAttr = 4,
        Organizes = 5,
    }

    /// <summary>
    /// Customer kinds use 31–34, supplier kinds 11–13 and organisation kinds 1–5, so the ranges do
    /// not collide apart from All being 0.
    /// </summary>
    public enum CustomerTypeData
    {
        All = 0,
        CustomerArea = 31,
        CustomerClass = 32,
        CustomerGroup = 33,
        Customers = 34,
    }

    /// <summary>
    /// Unlike the two enums above, this one has no All member, so 0 is unnamed here.
    /// </summary>
    public enum SupplierTypeData
    {

        SupplierArea = 11,
        SupplierClass = 12,
        Suppliers = 13,
    }



}
