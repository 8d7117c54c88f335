/*
 * Two plain classes nest as an outer response holding request_id and a result object. The result's
 * model is an untyped string-keyed dictionary whose values callers must cast. The outcome is
 * carried by msg_code, msg_info and response_success.
 */
using System.Collections.Generic;

namespace Ixdenex.MiddleWare.Models
{
    public class alibaba_alihealth_drugtrace_top_query_getentinfo_response
    {
        public alibaba_alihealth_drugtrace_top_query_getentinfo_response_result result
        {
            get;
            set;
        }

        public string request_id
        {
            get;
            set;
        }
    }

    public class alibaba_alihealth_drugtrace_top_query_getentinfo_response_result
    {
        public Dictionary<string, object> model
        {
            get;
            set;
        }

        public string msg_code
        {
            get;
            set;
        }

        public string msg_info
        {
            get;
            set;
        }

        /// <summary>
        /// As a bool this defaults to false when never set, so an unfilled result reads as
        /// unsuccessful.
        /// </summary>
        public bool response_success
        {
            get;
            set;
        }
    }
}
