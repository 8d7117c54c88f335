/*
 * Exposes a WCF operation that performs an HTTP POST for the caller and returns the outcome as
 * JSON text instead of throwing. Each call gets its own service instance, and calls may run
 * concurrently. The only shared state is the static httpTls flag passed to HttpHelper.
 */
using Newtonsoft.Json;
using System;
using System.Net;
using System.ServiceModel;
using System.Text;
using MiteDor.Console.Utility;

namespace MiteDor.Console
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true, UseSynchronizationContext = false)]
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ServiceThrottling(999999, 999999, 999999)]
    public class ZenraVexHostService : IZenraVexHostService
    {
        /// <summary>
        /// Read on every request without locking, and handed to HttpHelper wrapped as a non-null
        /// bool?.
        /// </summary>
        internal static bool httpTls;

        public bool Test()
        {
            return true;
        }

        #region 网络请求

        public string PostWebRequest(string postUrl, string paramData, string contentType)
        {
            HttpResponse response;
            try
            {
                response = HttpResponse.CreateSucced(HttpHelper.NewPostWebRequest(postUrl, paramData, contentType, Encoding.UTF8, new bool?(httpTls)));
            }
            catch (AccessViolationException ex)
            {
                // MemoryError is true only when the exception text mentions
                // CertGetCertificateChain, and here the full exception text, not just Message,
                // becomes ErrorMsg.
                response = HttpResponse.CreateFaild(ex.ToString().Contains("CertGetCertificateChain"), ex.ToString());
            }
            catch (WebException ex)
            {
                response = HttpResponse.CreateFaild(ex.InnerException is AccessViolationException &&
                                ex.ToString().Contains("CertGetCertificateChain"), ex.Message);
            }
            catch (Exception ex)
            {
                response = HttpResponse.CreateFaild(false, ex.Message);
            }
            return JsonConvert.SerializeObject(response);
        }

        #endregion 网络请求
    }
}
