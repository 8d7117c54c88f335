namespace Ixdenex.MiddleWare.Business.CloudPay
{
    /// <summary>
    /// 全域修改优先级设定的类别
    /// </summary>
    public enum GlobalPriorityCategory
    {
        /// <summary>
        /// 通联行云派专用
        /// </summary>
        MiteDorOnly,

        /// <summary>
        /// 非通联行云派专用
        /// </summary>
        NoneMiteDor
    }

    /// <summary>
    /// 扫脸H5验证专用
    /// </summary>
    public enum FacePayType
    {
        /// <summary>
        /// 不使用H5验证
        /// </summary>
        None,

        /// <summary>
        /// 微信
        /// </summary>
        Wechat,

        /// <summary>
        /// 支付宝
        /// </summary>
        Alipay
    }

    /// <summary>
    /// cloudpay結果状态
    /// </summary>
    public enum CloudPayResultState
    {
        /// <summary>
        /// 交易成功
        /// </summary>
        Success = 0,
        /// <summary>
        /// 交易进行中
        /// </summary>
        /// <remarks>收到此状态请轮询调用check_transaction_status直到结果返回</remarks>
        Pending = 2,
        /// <summary>
        /// 状态未知
        /// </summary>
        /// <remarks>收到此状态应调用check_transaction_status直到结果返回</remarks>
        Unknown = 4,
        /// <summary>
        /// 交易中断
        /// </summary>
        Exception = 10,
        /// <summary>
        /// 交易失败
        /// </summary>
        Fail = 51,
        /// <summary>
        /// 设备编号交易单号组合重复
        /// </summary>
        /// <remarks>收到此状态应立即停止重试</remarks>
        DuplicateSheetNo = 52,
        #region cloudpay旧APP结果代码转意
        /// <summary>
        /// cloudpay旧APP结果代码的成功代码
        /// </summary>
        OldSuccess = 1,
        /// <summary>
        /// cloudpay旧APP结果代码的一般错误代码
        /// </summary>
        OldFail = -1,
        /// <summary>
        /// cloudpay旧APP结果代码的异常错误代码
        /// </summary>
        OldException = -10
        #endregion
    }

    /// <summary>
    /// 表示一笔交易转型的交易状态的枚举类型
    /// </summary>
    public enum TransformTransStatus
    {
        /// <summary>
        /// 尚未建立转型交易
        /// </summary>
        NotExists,
        /// <summary>
        /// 尚未提交转型交易
        /// </summary>
        NotSubmitted,
        /// <summary>
        /// 等待主管审核转型交易
        /// </summary>
        WaitApprove,
        /// <summary>
        /// 主管已审核转型交易
        /// </summary>
        Approved,
        // The names the middleware service's cloud pay reads: an approved transfer is the one that
        // succeeded; a cancelled one is numbered here, after the highest.
        Succeeded = Approved,
        Cancelled = 4
    }

    /// <summary>
    /// cloudpay终端设备识别码类型
    /// </summary>
    public enum TerminalType
    {
        /// <summary>
        /// 交易进行中调用check_transaction_status使用POS机的SN
        /// </summary>
        Pos = 0,

        /// <summary>
        /// 交易进行中调用check_transaction_status使用收款后台和订单中订单的tid
        /// </summary>
        Backend = 1,

        /// <summary>
        /// 交易进行中调用check_transaction_status使用扫码枪
        /// </summary>
        FacePayTerminal = 2,

        /// <summary>
        /// 微信支付宝Jsapi、支付宝普通版
        /// </summary>
        Jsapi = 9
    }

    /// <summary>
    /// cloudpay交易发送设备识别码类型
    /// </summary>
    public enum SubmitDeviceType
    {
        /// <summary>
        /// 交易发送设备为POS机SN
        /// </summary>
        Pos = 0,

        /// <summary>
        /// 交易发送设备为后台SN
        /// </summary>
        Backend = 1,

        /// <summary>
        /// 交易发送设备为中间件SN
        /// </summary>
        Middleware = 2,
            
        /// <summary>
        /// 交易发送设备为web服务器SN，如自助或扫码点菜点单机
        /// </summary>
        WebServer = 9
    }

    /// <summary>
    /// cloudpay交易过程记录
    /// </summary>
    public interface ICloudPayTracer
    {
        /// <summary>
        /// Each call passes a title and a message; this contract sets no rule for null or empty
        /// strings, so implementations must decide how to handle them.
        /// </summary>
        void WriteTrace(string title, string msg);
    }
}
