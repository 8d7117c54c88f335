/*
 * Carries the outcome part of the response: a success flag, a message code and its text, and a
 * string-to-string map of returned values. Each is a private field behind a get/set property that
 * does no validation.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// alibaba_alihealth_drugtrace_top_lsyd_query_getentinfo_response_result Model
    /// </summary>
    [Serializable]
    public class alibaba_alihealth_drugtrace_top_lsyd_query_getentinfo_response_result
    {

        /// <summary>
        /// model
        /// </summary>		
        private Dictionary<string, string> _model;
        /// <summary>
        /// This map is null until it is assigned. Keys and values are both strings, so callers must
        /// convert any other kind of data themselves.
        /// </summary>
        public Dictionary<string, string> model
        {
            get { return _model; }
            set { _model = value; }
        }
        /// <summary>
        /// msg_code
        /// </summary>		
        private string _msg_code;
        public string msg_code
        {
            get { return _msg_code; }
            set { _msg_code = value; }
        }
        /// <summary>
        /// msg_info
        /// </summary>		
        private string _msg_info;
        public string msg_info
        {
            get { return _msg_info; }
            set { _msg_info = value; }
        }
        /// <summary>
        /// response_success
        /// </summary>		
        private bool _response_success;
        /// <summary>
        /// A bool defaults to false, so a result that never sets this flag reads as a failure.
        /// </summary>
        public bool response_success
        {
            get { return _response_success; }
            set { _response_success = value; }
        }

    }
}
