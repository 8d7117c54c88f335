/*
 * Exception subclass that only passes its message to the base class, adding a method that exposes
 * the stack trace for OKPay errors.
 */
using System;

namespace Ixdenex.MiddleWare.Service.BLL.OkPaySDK
{
    /// <summary>
    /// 
    /// OKPay异常类
    /// 
    /// 在调用OKPayment逻辑时抛出的异常，参考欧克支付API定义了一下异常类型
    /// 
    /// </summary>
    public class OKPayException : Exception
    {
        public OKPayException(string msg) : base(msg)
        {
        }

        public string GetDebugTrace()
        {
            return this.StackTrace;
        }
    }
}
