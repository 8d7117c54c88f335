/*
 * Holds one deserialized response as a mutable object: a nested result object and a request
 * identifier. Each is kept in a private field behind a plain get/set property with no checks or
 * conversion.
 */
using Newtonsoft.Json;
using System;

namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// alibaba_alihealth_drugtrace_top_lsyd_query_getentinfo_response Model
    /// </summary>
    [Serializable]
    public class alibaba_alihealth_drugtrace_top_lsyd_query_getentinfo_response
    {

        /// <summary>
        /// result
        /// </summary>		
        private alibaba_alihealth_drugtrace_top_lsyd_query_getentinfo_response_result _result;
        /// <summary>
        /// This property stays null until it is assigned, so check it for null before reading its
        /// message fields or map.
        /// </summary>
        public alibaba_alihealth_drugtrace_top_lsyd_query_getentinfo_response_result result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// request_id
        /// </summary>		
        private string _request_id;
        public string request_id
        {
            get { return _request_id; }
            set { _request_id = value; }
        }

    }
}
