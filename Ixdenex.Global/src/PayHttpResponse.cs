/*
 * Holds the outcome of a call as a status, the response text or the exception. CreateSucced sets
 * Status to Succed and stores the text; CreateError stores the given status and exception. Members
 * a factory does not set stay at their defaults.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Web;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

namespace Ixdenex.Global
{
    public struct PayHttpResponse
    {
        public static PayHttpResponse CreateSucced(string resp)
        {
            var cr = new PayHttpResponse();
            cr.Status = PayHttpStatus.Succed;
            cr.Response = resp;
            return cr;
        }

        public static PayHttpResponse CreateError(PayHttpStatus status, Exception ex)
        {
            var cr = new PayHttpResponse();
            cr.Status = status;
            cr.Exception = ex;
            return cr;
        }

        public PayHttpStatus Status { get; set; }
        public string Response { get; set; }
        public Exception Exception { get; set; }
        /// <summary>
        /// Neither factory fills this list, so it stays null until a caller assigns one.
        /// </summary>
        public List<string> ErrorLogs { get; set; }
    }
}
