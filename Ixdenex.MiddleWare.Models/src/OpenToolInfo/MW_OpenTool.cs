/*
 * Defines three integer code sets: send levels, tool kinds and attachment kinds. OpenToolType
 * numbers each Chinese-named kind, then adds English names that reuse those numbers, so both names
 * give the same value.
 */
namespace Ixdenex.MiddleWare.Models.OpenToolInfo
{
    public enum SendDataSendDataLevel
    {
        暂不采用 = 0, 
        正常发送 = 1, 
        强制发送 = 2, 
        上级方式失败时发送 = 3
    }

    public enum OpenToolType
    {
        支付宝支付 = 1,
        微信支付 = 2,
        零钱包 = 3,
        翼支付 = 4,
        哪划算 = 5,
        积分付款 = 6,
        微手机助手 = 7, //手机支付
        日结备份 = 8, // 日结备份
        移动和包支付 = 9,
        华联OK支付 = 10,
        手机助手系统=11,
        供应链管理系统 = 12,
        移动商务APP=13,
        /// <summary>
        /// The numbers skip 14, 15 and 23, and 19 to 22 are listed out of order, so go by value,
        /// not position.
        /// </summary>
        泰格PAY=16,
        云闪付=17,
        微信扫码购=18,
        支付宝扫码购=20,
        安卓自助收银=19,
        安卓掌上收银=22,
        运营监控中心=21,
        前台随机中奖 = 24,
        电子发票开票=25,
        美团接口=26,
        饿了么接口=27,
        京东秒送接口 = 28,
        海博系统 = 29,
        抖音券 = 30,
        码上放心接口 = 31,
        快手券 = 32,
        支付宝神券=33,

        // The names the window's function buttons and branch-download screens use.
        Alipay = 支付宝支付,
        /// <summary>
        /// Aliases such as Alipay and ForAlipay compare equal, and ToString on a value with several
        /// names may return any one of them.
        /// </summary>
        ForAlipay = 支付宝支付,
        Wechat = 微信支付,
        Payment = 微信支付,
        LQBNopwd = 零钱包,
        BestPay = 翼支付,
        NaHuaSuan = 哪划算,
        IntegralPay = 积分付款,
        DaysumBak = 日结备份,
        UMPay = 移动和包支付,
        OkPay = 华联OK支付,
        MobileAssistant = 手机助手系统,
        SupplierQuery = 供应链管理系统,
        MobileApp = 移动商务APP,
        Tigerpay = 泰格PAY,
        Yunpay = 云闪付,
        WechatScanCodeBuy = 微信扫码购,
        SelfPay = 安卓自助收银,
        AlipayScanCodeBuy = 支付宝扫码购,
        OMC = 运营监控中心,
        TigerSelfPay = 安卓掌上收银,
        Prize = 前台随机中奖,
        Invoice = 电子发票开票,
        MeiTuan = 美团接口,
        Ele = 饿了么接口,
        JingDong = 京东秒送接口,
        Hiboos = 海博系统,
        DouyinCoupon = 抖音券,
        Maxian = 码上放心接口,
        KuaishouCoupon = 快手券,
        AlipayCoupon = 支付宝神券,
    }

    /// <summary>
    /// The values jump from 3 to 6 and from 8 to 11, so casting a number in a gap gives an unnamed
    /// value rather than an error.
    /// </summary>
    public enum SendDataAttachmentType
    {
        采购订单=1, 
        采购入库单=2, 
        采购退货单=3,
        批发订单=6,
        批发销售单=7,
        批发退货单=8,
        会员积分变动通知=11
    }
}
