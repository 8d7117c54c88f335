// Stand-in for the Alipay SDK core (Aop.Api); not the vendor's code. A request names its gateway method and carries biz_content (and files for an
// upload); DefaultAopClient signs and posts it and reads the reply into the response type.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Aop.Api.Util;

namespace Aop.Api
{
    public interface IAopRequest<T> where T : AopResponse
    {
        string GetApiName();
        IDictionary<string, string> GetParameters();
        IDictionary<string, FileItem> GetFileParameters();
    }

    public abstract class AopRequest<T> : IAopRequest<T> where T : AopResponse
    {
        public string BizContent { get; set; }

        public abstract string GetApiName();

        public virtual IDictionary<string, string> GetParameters()
        {
            var p = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(BizContent))
                p["biz_content"] = BizContent;
            return p;
        }

        public virtual IDictionary<string, FileItem> GetFileParameters()
        {
            return null;
        }
    }

    public abstract class AopResponse
    {
        public string Code { get; set; }
        public string Msg { get; set; }
        public string SubCode { get; set; }
        public string SubMsg { get; set; }

        /// <summary>The whole reply text as the gateway sent it.</summary>
        [JsonIgnore]
        public string Body { get; set; }

        [JsonIgnore]
        public bool IsError { get { return !string.IsNullOrEmpty(SubCode); } }
    }

    public class AopException : Exception
    {
        public AopException(string message) : base(message) { }
        public AopException(string message, Exception inner) : base(message, inner) { }
    }

    public interface IAopClient
    {
        T Execute<T>(IAopRequest<T> request) where T : AopResponse;
        T Execute<T>(IAopRequest<T> request, string accessToken) where T : AopResponse;
        T Execute<T>(IAopRequest<T> request, string accessToken, string appAuthToken) where T : AopResponse;
    }
}
