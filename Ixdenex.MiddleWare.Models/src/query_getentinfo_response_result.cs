/*
 * Holds two alternative responses of the same type, each null unless filled. The read-only
 * query_getentinfo_response property returns whichever is present, so the rest of the code reads
 * one property in either case.
 */
namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// 查询药店返回结果
    /// </summary>
    public class query_getentinfo_response_result
    {
        public alibaba_alihealth_drugtrace_top_query_getentinfo_response alibaba_alihealth_drugtrace_top_lsyd_query_getentinfo_response
        {
            get;
            set;
        }

        /// <summary>
        /// 查询医疗机构返回结果
        /// </summary>
        public alibaba_alihealth_drugtrace_top_query_getentinfo_response alibaba_alihealth_drugtrace_top_yljg_query_getentinfo_response
        {
            get;
            set;
        }

        /// <summary>
        /// No setter exists, so this value is worked out on each read from the two properties above
        /// and is never stored.
        /// </summary>
        public alibaba_alihealth_drugtrace_top_query_getentinfo_response query_getentinfo_response
        {
            get
            {
                // The order of the checks sets the priority: with both set, the lsyd response is
                // returned; with only the yljg one set, that one is returned; with neither set,
                // null is returned.
                if (alibaba_alihealth_drugtrace_top_lsyd_query_getentinfo_response != null)
                {
                    return alibaba_alihealth_drugtrace_top_lsyd_query_getentinfo_response;
                }
                else if (alibaba_alihealth_drugtrace_top_yljg_query_getentinfo_response != null)
                {
                    return alibaba_alihealth_drugtrace_top_yljg_query_getentinfo_response;
                }
                else { return null; }
            }
        }
    }
}
