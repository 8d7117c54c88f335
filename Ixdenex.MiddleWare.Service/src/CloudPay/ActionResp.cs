/*
 * Builds result envelopes for service calls: a success flag and a message, plus a typed result in
 * the generic form. Static factories on each struct fill in the fields. Because both are structs,
 * an instance built without a factory reads as failed, with a null message.
 */
namespace Ixdenex.MiddleWare.Service.CloudPay
{
    /// <summary>
    /// 简单的接口返回格式约束
    /// </summary>
    public struct ActionResp
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool succed { get; set; }
        /// <summary>
        /// 错误信息，成功为空
        /// </summary>
        public string message { get; set; }

        /// <summary>
        /// Only the flag is set, so message stays null.
        /// </summary>
        public static ActionResp CreateSucced()
        {
            return new ActionResp()
            {
                succed = true,
            };
        }

        /// <summary>
        /// Lets callers write ActionResp.CreateSucced(value) with T inferred, returning the generic
        /// struct with message left null.
        /// </summary>
        public static ActionResp<T> CreateSucced<T>(T value)
        {
            return new ActionResp<T>()
            {
                succed = true,
                result = value
            };
        }

        /// <summary>
        /// A success that still carries a message, so message is not always empty on success.
        /// </summary>
        public static ActionResp CreateSucced(string msg)
        {
            var resp = new ActionResp();
            resp.succed = true;
            resp.message = msg;
            return resp;
        }

        /// <summary>
        /// Stores msg exactly as passed, including null.
        /// </summary>
        public static ActionResp CreateFaild(string msg)
        {
            var resp = new ActionResp();
            resp.succed = false;
            resp.message = msg;
            return resp;
        }
    }

    /// <summary>
    /// 带结果的简单接口返回格式约束
    /// </summary>
    public struct ActionResp<T>
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool succed { get; set; }
        /// <summary>
        /// 错误信息，成功为空
        /// </summary>
        public string message { get; set; }
        /// <summary>
        /// 返回结果
        /// </summary>
        public T result { get; set; }

        public static ActionResp<T> CreateSucced(T value)
        {
            return new ActionResp<T>()
            {
                succed = true,
                result = value
            };
        }

        /// <summary>
        /// result stays default(T), for example null for reference types or 0 for int.
        /// </summary>
        public static ActionResp<T> CreateFaild(string msg)
        {
            return new ActionResp<T>()
            {
                succed = false,
                message = msg
            };
        }
    }
}
