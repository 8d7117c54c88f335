using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Ixdenex.Alipay.Trade
{
    /// <summary>
    /// 交易支付接口参数Struct
    /// </summary>
    public struct W82TradePayInitializeStruct
    {
        /// <summary>
        /// Merchant account identifier sent with every trade call; Key pairs with it, so the two
        /// must come from the same merchant setup.
        /// </summary>
        public string Partner;
        public string Key;
        public string EmailAddress;
        /// <summary>
        /// One endpoint per trade operation (order, query, cancel, close, pre-order, backup pay),
        /// so each call can point at its own gateway without touching the others.
        /// </summary>
        public string OrderAddress;
        public string QueryAddress;
        public string CancelAddress;
        public string CloseAddress;
        public string PreOrderAddress;
        public string PayBackUpAddress;
        /// <summary>
        /// Time allowed for a payment before it is given up; the unit is not fixed by this struct,
        /// so match it to the code that reads it.
        /// </summary>
        public int PayTimeOut;
    }

    /// <summary>
    /// 支付宝交易支付结果
    /// </summary>
    [DataContract]
    public struct W82OrderResult
    {
        /// <summary>
        /// 订单返回状态
        /// </summary>
        [DataMember]
        public int State;

        /// <summary>
        /// 返回代码，5位代码，第一位代表当前状态(预下单,成功,失败,未完成),第二位代表当前订单是否关闭(正常,已关闭)
        /// </summary>
        public string Code;

        /// <summary>
        /// 返回信息
        /// </summary>
        [DataMember]
        public string Desc;

        /// <summary>
        /// 流水号
        /// </summary>
        [DataMember]
        public string TradeNO;


        /// <summary>
        /// 买家支付宝账号
        /// </summary>
        [DataMember]
        public string BuyerLogonID;

        /// <summary>
        /// 交易信用参数(SVFFromPaccount:冲正扣账台账号户名；SVFFromAccount:冲正扣账台账号；SVFToPaccount:冲正入账账号户名；SVFToAccount:冲正入账账号;SVFToPcustomerUrl:冲正入账账号买家网址，暂无实际意义；)
        /// </summary>
        [DataMember]
        public string ExtendParams;


    }

    /// <summary>
    /// 订单支付结果状态
    /// </summary>
    public enum W82OrderResultState : int
    {
        /// <summary>
        /// 运行时的异常
        /// </summary>
        Exception = -1,
        /// <summary>
        /// 运行时网络异常
        /// </summary>
        ExceptionSendFail = -2,
        /// <summary>
        /// 订单支付失败
        /// </summary>
        Fail = 0,
        /// <summary>
        /// 订单支付成功
        /// </summary>
        Success = 1,
        /// <summary>
        /// 预下单，等待支付
        /// </summary>
        Pending = 2,
        /// <summary>
        /// 订单交易失败
        /// </summary>
        PayFail = 3,
        /// <summary>
        /// 不知道状态
        /// </summary>
        Unknow = 4,
        /// <summary>
        /// 订单被关闭并退款成功
        /// </summary>
        Orderclose = 5,
        /// <summary>
        /// 订单支付完成
        /// </summary>
        PayFinished = 6,
        /// <summary>
        /// 接口未开放
        /// </summary>
        InterfaceNotOpen = 99,

        // The names the service's pay helpers use.
        Waiting = Pending,
        Paying = Pending,
        UnDealed = Pending,
        UnKnow = Unknow,
    }


    /// <summary>
    /// 支付类型
    /// </summary>
    public enum W82PayTypeEnum : int
    {
        /// <summary>
        /// 条码
        /// </summary>
        Barcode = 0,
        /// <summary>
        /// 二维码
        /// </summary>
        Qrcode = 1,
        /// <summary>
        /// 声波
        /// </summary>
        Soundware = 2,
        /// <summary>
        /// 指纹
        /// </summary>
        Fingerprint = 3,
    }

    /// <summary>
    /// 支付宝交易Query结果
    /// </summary>
    [DataContract]
    public struct W82QueryResult
    {
        /// <summary>
        /// 查询返回状态
        /// </summary>
        [DataMember]
        public int State;

        /// <summary>
        /// 返回代码，5位代码，第一位代表当前状态(预下单,成功,失败,未完成),第二位代表当前订单是否关闭(正常,已关闭)
        /// </summary>
        public string Code;

        /// <summary>
        /// 返回信息
        /// </summary>
        [DataMember]
        public string Desc;

        /// <summary>
        /// 流水号
        /// </summary>
        [DataMember]
        public string TradeNO;


        /// <summary>
        /// 买家支付宝账号
        /// </summary>
        [DataMember]
        public string BuyerLogonID;

        /// <summary>
        /// 交易信用参数(SVFFromPaccount:冲正扣账台账号户名；SVFFromAccount:冲正扣账台账号；SVFToPaccount:冲正入账账号户名；SVFToAccount:冲正入账账号;SVFToPcustomerUrl:冲正入账账号买家网址，暂无实际意义；)
        /// </summary>
        [DataMember]
        public string ExtendParams;

    }
    /// <summary>
    /// 支付宝交易冲正Cancel结果
    /// </summary>
    [DataContract]
    public struct W82CancelResult
    {
        /// <summary>
        /// 交易冲正返回状态
        /// </summary>
        [DataMember]
        public int State;

        /// <summary>
        /// 返回代码，5位代码，第一位代表当前状态(预下单,成功,失败,未完成),第二位代表当前订单是否关闭(正常,已关闭)
        /// </summary>
        public string Code;

        /// <summary>
        /// 返回信息
        /// </summary>
        [DataMember]
        public string Desc;

        /// <summary>
        /// 流水号
        /// </summary>
        [DataMember]
        public string TradeNO;

    }

    /// <summary>
    /// 支付宝交易关闭Close结果
    /// </summary>
    [DataContract]
    public struct W82CloseResult
    {
        /// <summary>
        /// 返回状态
        /// </summary>
        [DataMember]
        public int State;

        /// <summary>
        /// 返回代码，5位代码，第一位代表当前状态(预下单,成功,失败,未完成),第二位代表当前订单是否关闭(正常,已关闭)
        /// </summary>
        public string Code;

        /// <summary>
        /// 返回信息
        /// </summary>
        [DataMember]
        public string Desc;

        /// <summary>
        /// 流水号
        /// </summary>
        [DataMember]
        public string TradeNO;

    }

    /// <summary>
    /// 支付宝交易退款Refund结果
    /// </summary>
    [DataContract]
    public struct W82RefundResult
    {
        /// <summary>
        /// 返回状态
        /// </summary>
        [DataMember]
        public int State;
        /// <summary>
        /// 返回代码，5位代码，第一位代表当前状态(预下单,成功,失败,未完成),第二位代表当前订单是否关闭(正常,已关闭)
        /// </summary>
        public string Code;

        /// <summary>
        /// 返回信息
        /// </summary>
        [DataMember]
        public string Desc;

        /// <summary>
        /// 流水号
        /// </summary>
        [DataMember]
        public string TradeNO;


        /// <summary>
        /// 买家支付宝账号
        /// </summary>
        [DataMember]
        public string BuyerLogonID;

        /// <summary>
        /// 交易信用参数(SVFFromPaccount:冲正扣账台账号户名；SVFFromAccount:冲正扣账台账号；SVFToPaccount:冲正入账账号户名；SVFToAccount:冲正入账账号;SVFToPcustomerUrl:冲正入账账号买家网址，暂无实际意义；)
        /// </summary>
        [DataMember]
        public string ExtendParams;


    }


    /// <summary>
    /// 支付宝刷脸支付初始化接口的返回结构
    /// </summary>
    [DataContract]
    public struct W82AliFacePayInitResult
    {
        /// <summary>
        /// 服务状态
        /// </summary>
        [DataMember]
        public Boolean State;
        /// <summary>
        /// 客户端需要展示的信息
        /// </summary>
        [DataMember]
        public string Message;
        /// <summary>
        /// 返回值，需要用来上传脸部照片，以及限定支付协议范围的。
        /// </summary>
        [DataMember]
        public string RetValue;
        /// <summary>
        /// 微信子商户号
        /// </summary>
        [DataMember]
        public string sub_mch_id;
    }


    /// <summary>
    /// 支付宝部分交易创建Order结果
    /// </summary>
    [DataContract]
    public struct W82PartialOrderResult
    {
        /// <summary>
        /// 订单返回状态
        /// </summary>
        [DataMember]
        public int State;

        /// <summary>
        /// 返回代码，5位代码，第一位代表当前状态(预下单,成功,失败,未完成),第二位代表当前订单是否关闭(正常,已关闭)
        /// </summary>
        [DataMember]
        public string Code;

        /// <summary>
        /// 返回信息
        /// </summary>
        [DataMember]
        public string Desc;

        /// <summary>
        /// Qrcode字符串
        /// </summary>
        [DataMember]
        public string Qrcode;

        /// <summary>
        /// Qrcode图片链接
        /// </summary>
        [DataMember]
        public string PictureURL;

        /// <summary>
        /// Qrcode图片流
        /// </summary>
        [DataMember]
        public byte[] PictureStream;

        /// <summary>
        /// 订单号，自生成，为了方便取消支付订单
        /// </summary>
        [DataMember]
        public string TradeNO;

    }


    /// <summary>
    /// 部分交易结果状态
    /// </summary>
    public enum W82PartialOrderResultState : int
    {
        /// <summary>
        /// 运行时的异常
        /// </summary>
        Exception = -1,
        /// <summary>
        /// 运行时网络异常
        /// </summary>
        ExceptionSendFail=-2,
        /// <summary>
        /// 创建Qrcode失败
        /// </summary>
        Fail = 0,
        /// <summary>
        /// 创建Qrcode成功
        /// </summary>
        Success = 1,
        /// <summary>
        /// 接口未开放
        /// </summary>
        InterfaceNotOpen = 99,
    }
}
