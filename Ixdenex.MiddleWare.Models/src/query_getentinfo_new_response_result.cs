/*
 * Holds two alternative responses of the same type, each null unless filled. The read-only
 * query_getentinfo_response property returns whichever one is present, so callers can read a
 * single property whichever of the two was filled.
 */
namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// 查询药店返回结果
    /// </summary>
    public class query_getentinfo_new_response_result
    {
        public alibaba_alihealth_drugtrace_top_query_getentinfo_response alibaba_alihealth_drug_lsyd_getentinfonew_response
        {
            get;
            set;
        }

        /// <summary>
        /// 查询医疗机构返回结果
        /// </summary>
        public alibaba_alihealth_drugtrace_top_query_getentinfo_response alibaba_alihealth_drug_yljg_getentinfonew_response
        {
            get;
            set;
        }

        /// <summary>
        /// Has no setter, so it is computed on every read and never stored.
        /// </summary>
        public alibaba_alihealth_drugtrace_top_query_getentinfo_response query_getentinfo_response
        {
            get
            {
                // The first property wins: if both are set, the lsyd response is returned and the
                // yljg one is ignored; if neither is set, null comes back and callers must check
                // for it.
                if (alibaba_alihealth_drug_lsyd_getentinfonew_response != null)
                {
                    return alibaba_alihealth_drug_lsyd_getentinfonew_response;
                }
                else if (alibaba_alihealth_drug_yljg_getentinfonew_response != null)
                {
                    return alibaba_alihealth_drug_yljg_getentinfonew_response;
                }
                else { return null; }
            }
        }
    }
}
