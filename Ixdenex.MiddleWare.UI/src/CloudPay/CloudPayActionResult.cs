/*
 * Holds the outcome of one cloud-pay step as a value: a success flag, a typed result on success or
 * an error message on failure, built through the two factory methods.
 */
namespace Ixdenex.MiddleWare.UI.CloudPay
{
    public struct CloudPayActionResult<T>
    {
        /// <summary>
        /// 本次云支付操作是否成功
        /// </summary>
        public bool Succed { get; set; }

        /// <summary>
        /// 本次请求的结果对象
        /// </summary>
        public T Result { get; set; }

        /// <summary>
        /// 本次请求失败的原因
        /// </summary>
        public string ErrMsg { get; set; }

        /// <summary>
        /// 创建一个请求失败的结果
        /// </summary>
        /// <param name="errMsg">失败原因</param>
        /// <returns></returns>
        public static CloudPayActionResult<T> CreateError(string errMsg)
        {
            // Result keeps default(T) here, so callers must check Succed before reading it.
            return new CloudPayActionResult<T>()
            {
                Succed = false,
                ErrMsg = errMsg,
            };
        }

        /// <summary>
        /// 创建成功的请求结果
        /// </summary>
        /// <param name="value">结果对象</param>
        /// <returns></returns>
        public static CloudPayActionResult<T> CreateSucced(T value)
        {
            // ErrMsg stays null; a success may still carry a null Result, which the channel
            // readers use to mean "not configured".
            return new CloudPayActionResult<T>()
            {
                Succed = true,
                Result = value
            };
        }
    }
}
