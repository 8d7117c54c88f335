using System.ComponentModel;
using System.Runtime.Serialization;
using Tiger.Utility;

namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// 给零钱包返回的结果代码
    /// </summary>
    [TypeConverter(typeof(DescriptionEnumConverter))]
    public enum DCResultCode
    {
        /// <summary>
        /// 成功
        /// </summary>
        [Description("成功")]
        Success = 0,

        /// <summary>
        /// 未提供身份验证信息
        /// </summary>
        [Description("未提供身份验证信息")]
        NoAuthInfo = 1,
        /// <summary>
        /// 身份验证失败，错误的帐户或密码
        /// </summary>
        [Description("身份验证失败，错误的帐户或密码")]
        AuthError = 2,

        /// <summary>
        /// 未提交数据
        /// </summary>
        [Description("未提交数据")]
        NoRequestData = 3,
        /// <summary>
        /// 数据较验失败
        /// </summary>
        [Description("数据较验失败")]
        DataValidateError = 4,
        /// <summary>
        /// 应用程序失败
        /// </summary>
        [Description("应用程序失败")]
        ApplicationError = 5,
        /// <summary>
        /// 数据重复
        /// </summary>
        [Description("数据重复")]
        UploadDumplicate = 6,

        // The names the service's upload jobs (JMDUploadDataHelper) use.
        [Description("未提交数据")]
        ParameterIsNull = NoRequestData,
        [Description("身份验证失败，错误的帐户或密码")]
        AuthenFaild = AuthError,
        [Description("数据较验失败")]
        ParameterError = DataValidateError,
        [Description("应用程序失败")]
        UnknowError = ApplicationError,
    }

    /// <summary>
    /// What a payment record paid for. The values are stored and sent as numbers, so existing
    /// numbers must not be renumbered.
    /// </summary>
    public enum PaymentRecordType
    {
        [Description("订单支付")]
        Order = 0,

        [Description("储值卡充值")]
        SavingCardRecharge = 1,

        [Description("储值卡续费")]
        SavingCardRenew = 2,

        [Description("储值卡升级")]
        SavingCardUpgrade = 3
    }

    /// <summary>
    /// 付款方向
    /// </summary>
    public enum PaymentDirection
    {
        /// <summary>
        /// Refund is 0, so a record whose direction was never set reads as a refund rather than
        /// income.
        /// </summary>
        [Description("退款")]
        Refund = 0,

        [Description("收入")]
        Incoming = 1,
    }

    /// <summary>
    /// Cash on delivery is 0, the default for an unset field. Values 1 to 4 split WeChat and Alipay
    /// by entry channel, not only by wallet.
    /// </summary>
    public enum PaymentType
    {
        /// <summary>
        /// 货到付款
        /// </summary>
        [Description("货到付款")]
        COD = 0,
        /// <summary>
        /// 微信支付
        /// </summary>
        [Description("微信公众号支付")]
        WechatPublicAccount = 1,

        /// <summary>
        /// The mini-program channel is kept apart from the public-account channel, even though both
        /// pay through WeChat.
        /// </summary>
        [Description("微信小程序支付")]
        WechatMini = 2,

        /// <summary>
        /// The Alipay service-window channel is kept apart from the Alipay mini-program channel.
        /// </summary>
        [Description("支付宝服务窗支付")]
        AlipayServiceWindow = 3,

        [Description("支付宝小程序支付")]
        AlipayMini = 4,

        /// <summary>
        /// 储值卡
        /// </summary>
        [Description("储值卡")]
        SavingCard = 5,

        /// <summary>
        /// 充值卡
        /// </summary>
        [Description("充值卡")]
        RechargeCard = 6,
    }

    /// <summary>
    /// 订单类型
    /// </summary>
    public enum OrderType
    {
        /// <summary>
        /// 普通订单
        /// </summary>
        [Description("普通订单")]
        Order = 0,

        /// <summary>
        /// Order kinds are stored as numbers, so new kinds must take unused values.
        /// </summary>
        [Description("积分兑换订单")]
        IntegralExchange = 1,

        [Description("团购订单")]
        GroupBuying = 2,

        [Description("秒杀订单")]
        Seckill = 3,

        [Description("社群预售订单")]
        CommunityPresale = 4,

        [Description("砍价订单")]
        Bargain = 5
    }

    /// <summary>
    /// 订单处理状态
    /// </summary>
    public enum OrderProcessState
    {
        /// <summary>
        /// Awaiting payment is 5, and Confirming is 0, so the numeric order is not the workflow
        /// order. Never sort or compare these states by value.
        /// </summary>
        [Description("待付款")]
        Payment = 5,
        /// <summary>
        /// 配送确认
        /// </summary>
        [Description("配送确认")]
        Confirming = 0,

        /// <summary>
        /// 配送准备
        /// </summary>
        [Description("配送准备中")]
        Ready = 1,
        /// <summary>
        /// 配送中
        /// </summary>
        [Description("配送中")]
        Delivering = 2,

        /// <summary>
        /// 拒签
        /// </summary>
        [Description("拒签")]
        Rejected = 3,

        /// <summary>
        /// 签收
        /// </summary>
        [Description("签收")]
        Accepted = 4,

        /// <summary>
        /// 确认收货
        /// </summary>
        [Description("确认收货")]
        ConfirmReceipt = 6,

        /// <summary>
        /// 配送完成
        /// </summary>
        [Description("已完成")]
        Closed = 9,


    }


    /// <summary>
    /// 订单取消状态
    /// </summary>
    public enum OrderCancelState
    {
        /// <summary>
        /// 正常
        /// </summary>
        [Description("正常")]
        None = 0,

        /// <summary>
        /// 顾客提出
        /// </summary>
        [Description("顾客提出")]
        InitiateByCustomer = 1,

        /// <summary>
        /// 后台提出
        /// </summary>
        [Description("后台提出")]
        InitiateByEmployee = 2,

        /// <summary>
        /// 待系统取消
        /// </summary>
        [Description("待系统取消")]
        Cancelling = 3,

        /// <summary>
        /// Cancelled is the final cancel state, and 3 (waiting for system cancel) comes before it.
        /// </summary>
        [Description("已取消")]
        Cancelled = 4,
    }

    /// <summary>
    /// Member card data. State and Message report whether the lookup worked, and the amount fields
    /// mean something only when State is true.
    /// </summary>
    [DataContract]
    public struct W82Cardinfo
    {
        [DataMember]
        public string CardID;
        [DataMember]
        public string VipName;
        [DataMember]
        public string MobileNo;
        /// <summary>
        /// The amounts are decimal so that balances keep exact cents.
        /// </summary>
        [DataMember]
        public decimal CurrAmont;
        [DataMember]
        public decimal LjAmount;
        [DataMember]
        public decimal CrAmount;
        [DataMember]
        public decimal JlAmount;
        /// <summary>
        /// Carries a card password value, so keep it out of logs.
        /// </summary>
        [DataMember]
        public string LqbPass;
        [DataMember]
        public bool State;
        [DataMember]
        public string Message;
    }

    /// <summary>
    /// 随机中奖返回结果
    /// </summary>
    [DataContract]
    public struct W82RandPrize
    {
        [DataMember]
        public string BranchNo;
        [DataMember]
        public string FlowNo;
        [DataMember]
        public decimal Amount;
        [DataMember]
        public string vipType;
        [DataMember]
        public decimal PayAmount;
    }

    /// <summary>
    /// 消息文本
    /// </summary>
    [DataContract]
    public struct W82RetMsg
    {
        [DataMember]
        public bool State;
        [DataMember]
        public string Msg;
    }

    /// <summary>
    /// 短信供应商
    /// </summary>
    public enum SmsTerrace
    {

        /// <summary>
        /// 科蓝通
        /// </summary>
        klt = 1,

        /// <summary>
        /// The providers are told apart only by number, so the values must not be reused.
        /// </summary>
        qf = 2,

        qf2 = 3,

        jxt = 4,

        KLT = klt,
        QF = qf,
        JXT = jxt,
    }

    /// <summary>
    /// Terminal or screen kinds, starting at 1, so 0 stands for an unset value.
    /// </summary>
    public enum SelfPosType
    {
        /// <summary>
        /// 泰格自助收银
        /// </summary>
        泰格自助收银 = 1,

        /// <summary>
        /// 微信自助收银
        /// </summary>
        微信自助收银 = 2,

        /// <summary>
        /// 支付宝自助收银
        /// </summary>
        支付宝自助收银 = 3,

        /// <summary>
        /// 泰格掌上收银
        /// </summary>
        泰格掌上收银=4,

        /// <summary>
        /// The display screens (5 to 8) are grouped after the cashier kinds (1 to 4).
        /// </summary>
        泰格运营监控中心显示屏 = 5,

        /// <summary>
        /// 泰格店内广告价格显示屏
        /// </summary>
        泰格店内广告价格显示屏 = 6,

        /// <summary>
        /// 泰格农贸市场档口显示屏
        /// </summary>
        泰格农贸市场档口显示屏 = 7,

        /// <summary>
        /// 泰格配送中心显示屏
        /// </summary>
        泰格配送中心显示屏=8,

        // The names the middleware service uses: one that is a kind above under another name takes its
        // number; the others are numbered here, after the highest, as the code keeps them apart.
        TelroVo = 泰格自助收银,
        WeChat = 微信自助收银,
        微信 = 微信自助收银,
        AliPay = 支付宝自助收银,
        支付宝 = 支付宝自助收银,
        TigerPad = 泰格掌上收银,
        OPERATIONALMONITOR = 泰格运营监控中心显示屏,
        Monitor = 泰格运营监控中心显示屏,
        INSTOREADVERTISING = 泰格店内广告价格显示屏,
        StoreTv = 泰格店内广告价格显示屏,
        AGRICULTURALMARKE = 泰格农贸市场档口显示屏,
        CyberMarket = 泰格农贸市场档口显示屏,
        银联 = 9,
        其他 = 10,
        APP1 = 11,
        POS = 12,
        POSWEB = 13,
        MALLAPP = 14,
        OMC = 15,
        SMARTPOS = 16,
        CMC = 17,
        DataCollection = 18,
        Entertainment = 19,
        PRS = 20,
        MTM = 21,
        SelfOrder = 22,
        SelfRecharge = 23,
        SelfQuery = 24,
        JingDong = 25,
        Eching = 26,
        Meituan = 27,
        Tmall = 28,
    }


    /// <summary>
    /// 付款条码发放账务类型
    /// </summary>
    public enum BestRefundFlag
    {
        /// <summary>
        /// Refund flag values are stored as numbers.
        /// </summary>
        退款 = 0,

        已退款 = 1,

        部分退款 = 2,

        已冲正 = 3
    }

    /// <summary>
    /// 付款条码发放账务类型
    /// </summary>
    public enum Best2RefundFlag
    {
        /// <summary>
        /// Same values as BestRefundFlag, kept as a separate type, so changes to one must be copied
        /// to the other by hand.
        /// </summary>
        退款 = 0,

        已退款 = 1,

        部分退款 = 2,

        已冲正 = 3
    }


    /// <summary>
    /// 折扣券消费冲正接口请求结果
    /// </summary>
    public enum CouponResponseState
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success = 0,

        /// <summary>
        /// 失败
        /// </summary>
        Faild = 2,

        /// <summary>
        /// 客户端错误
        /// </summary>
        Error = 3,

        /// <summary>
        /// Processing (9) means no final result yet, so a caller must not treat it as success or
        /// failure.
        /// </summary>
        Processing = 9,

        // The names the service's coupon helpers use.
        Fail = Faild,
        Failed = Faild,
        Exception = Error,
        Pending = Processing,
        // No result for the sheet yet (the callers query again): numbered here, after the highest.
        NotFound = 10,
        NotExists = NotFound,
    }

    /// <summary>
    /// 折扣券消费冲正撤销接口请求结果
    /// </summary>
    public enum CouponCancelResponseState
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success = 0,

        /// <summary>
        /// 部分成功
        /// </summary>
        PartialSucced = 1,

        /// <summary>
        /// 失败
        /// </summary>
        Faild = 2,

        /// <summary>
        /// 客户端错误
        /// </summary>
        Error = 3,
    }

    /// <summary>
    /// Stored as a byte, so values must stay from 0 to 255.
    /// </summary>
    public enum ConfirmStatus : byte
    {
        [Description("未知")]
        Unknown = 0,
        [Description("成功")]
        SUCCESS = 1,
        [Description("失败")]
        FAIL = 2,
        [Description("处理中")]
        PROCESSING = 3,
        /// <summary>
        /// NOTSURE means the refund must be sent again with the merchant's original refund number,
        /// not a new one.
        /// </summary>
        [Description("未确定，需要商户原退款单号重新发起")]
        NOTSURE = 4,
        /// <summary>
        /// CHANGE means the money went back to the merchant's cash account and needs a manual
        /// refund, so it must not be retried automatically.
        /// </summary>
        [Description("转入代发，银行发现用户的卡作废或者冻结了，导致原路退款银行卡失败，资金回流到商户的现金帐号，需要商户人工干预，通过线下或者财付通转账的方式进行退款。")]
        CHANGE = 5,
        [Description("未支付")]
        NOTPAY = 6
    }

    /// <summary>
    /// 商品配送方式
    /// </summary>
    public enum ShipMethod
    {
        /// <summary>
        /// 自提
        /// </summary>
        [Description("自提")]
        SelfPickup = 0,

        /// <summary>
        /// 门店配送
        /// </summary>
        [Description("门店配送")]
        HomeDelivery = 1,

        /// <summary>
        /// 第三方物流
        /// </summary>
        [Description("第三方物流")]
        ExpressDelivery = 2
    }

    /// <summary>
    /// 文件归类
    /// </summary>
    public enum FileCategory
    {
        /// <summary>
        /// File categories start at 1, so 0 stands for no category.
        /// </summary>
        前台补丁 = 1,
        后台补丁 = 2
    }

    /// <summary>
    /// Package values are spaced by 5, so they are not a continuous range.
    /// </summary>
    public enum PackageType
    {
        泰格安卓版自助收银 = 5,
        泰格安卓版掌上收银 = 10,
        泰格青蛙会员识别 = 15,
        // 中间件更新包、插件更新包、服务更新包（包管理界面按 update_/plugin_/service_ 文件名取版本）
        Update = 20,
        PluginUpdate = 25,
        ServiceUpdate = 30,
        // An installer package and a patch (both .msi) the window's package screen tells apart:
        // numbered here, after the highest, spaced by 5 like the others.
        Msi = 35,
        Patch = 40
    }

    /// <summary>
    /// 订单类型
    /// </summary>
    public enum OrderCategory : byte
    {
        /// <summary>
        /// Stored as a byte, with 0 as an ordinary order.
        /// </summary>
        [Description("普通订单")]
        General = 0,
        [Description("批发客户订单")]
        Wholesale = 1
    }

    /// <summary>
    /// 0 means not yet paid, so a default value never reads as success.
    /// </summary>
    public enum PayState : int
    {
        未支付 = 0,
        支付成功 = 1,
        支付失败 = 2,
        Pending = 未支付,
        Success = 支付成功,
        Failed = 支付失败,
    }
}
