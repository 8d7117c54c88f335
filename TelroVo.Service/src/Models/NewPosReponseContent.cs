/*
 * Defines the result envelope sent to the new POS client: a state text, a message and typed data.
 * Static factories set state from ResultType names, and LoginAjaxResult adds tenant, user and
 * software fields for the login reply.
 */
using System;

namespace TelroVo.Service.Models
{
    public class AjaxResultNewPos<T>
    { 

        /// <summary>
        /// 操作结果状态
        /// </summary>
        public object state { get; set; }

       
        public string message { get; set; }

        public T data { get; set; }

        public static AjaxResultNewPos<T> Succed(T data)
        {
            return new AjaxResultNewPos<T>
            {
                state = ResultType.success.ToString(),
                data = data
            };
        }

        /// <summary>
        /// Builds the same result as AjaxError; both set state to the error name.
        /// </summary>
        public static AjaxResultNewPos<T> Error(string msg, T data)
        {
            return new AjaxResultNewPos<T>
            {
                state = ResultType.error.ToString(),
                message = msg,
                data = data
            };
        }

        public static AjaxResultNewPos<T> Create(ResultType resultType, T data, string msg)
        {
            return new AjaxResultNewPos<T>
            {
                state = resultType.ToString(),
                data = data,
                message = msg
            };
        }

        public static AjaxResultNewPos<T> AjaxError(string message, T data)
        {
            return new AjaxResultNewPos<T>
            {
                state = ResultType.error.ToString(),
                message = message,  
                data = data
            };
        }

        public ResultType GetResultType()
        {
            // Works because the factories store ResultType names as text; a null state throws
            // NullReferenceException, and text naming no member makes Enum.Parse throw
            // ArgumentException.
            return (ResultType)Enum.Parse(typeof(ResultType), this.state.ToString());
        }

        public T GetData()
        {
            return this.data;
        }
    }
 

    /// <summary>
    /// data is a string here; PosCheckLogin sets it to an empty string on success.
    /// </summary>
    public class LoginAjaxResult : AjaxResultNewPos<string>
    {
        public string TenantCode { get; set; }

        /// <summary>
        /// 租户名称。
        /// </summary>
        public string TenantName { get; set; }

        public string UserCode { get; set; }

        public SoftwareLevelEnum softwareLevel { get; set; }
        public SoftwareProductType softwareProductType { get; set; }

        public SoftwareTradeEnum  softwareAttribute { get; set; }

        public object shortKeys { get; set; }

        public object userData { get; set; }

        
    }
}
