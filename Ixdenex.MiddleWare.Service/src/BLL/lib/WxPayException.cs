/*
 * Exception subclass that only forwards its message to the base class, with a stack-trace accessor
 * used when logging WeChat Pay failures.
 */
using System;

namespace Ixdenex.MiddleWare.Service.BLL.lib
{
    /// <summary>
    /// 
    /// 微信支付异常类
    /// 
    /// 在调用微信支付api时抛出的异常，参考微信支付API定义了一下异常类型
    /// 1、参数异常，一般是下单时提交的参数非法
    /// 2、签名异常，一般是开发者生成签名算法有误
    /// 3、网络出错异常，一般请求微信api接口出现网络错误
    /// 4、下单失败异常，微信下单时返回的错误值不仅仅包含网络原因，网络正常基础上还会出现一下几类原因
    /// （1）获取prepay_id失败
    /// （2）二次签名失败
    /// （3）获取code_url失败
    /// （4）这里只需要关注调用error的错误信息即可，对于error_code的错误在生产情况下是不需要关注的
    /// 
    /// </summary>
    public class WxPayException : Exception
    {
        public WxPayException(string msg) : base(msg)
        {
        }

        /// <summary>
        /// StackTrace stays null until the exception has been thrown, so this returns useful text
        /// only inside a catch block.
        /// </summary>
        public string GetDebugTrace()
        {
            return this.StackTrace;
        }
    }
}
