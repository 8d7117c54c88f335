/*
 * Holds the outcome of one HTTP request as a value type, built through two factories: a success
 * carrying the response body, or a failure carrying a message.
 */
using System;

namespace MiteDor.Console
{
    public struct HttpResponse
    {
        public static HttpResponse CreateSucced(string response)
        {
            return new HttpResponse() { Succed = true, Response = response };
        }

        /// <summary>
        /// Response is left null, so a failed result carries only the flag and the message.
        /// </summary>
        public static HttpResponse CreateFaild(bool memoryError, string errMsg)
        {
            return new HttpResponse() { Succed = false, MemoryError = memoryError, ErrorMsg = errMsg };
        }

        public bool Succed { get; set; }
        public bool MemoryError { get; set; }
        public string Response { get; set; }
        public string ErrorMsg { get; set; }
    }
}
