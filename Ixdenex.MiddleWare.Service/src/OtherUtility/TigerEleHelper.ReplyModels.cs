/*
 * Nested private types that give shape to reply data and to per-branch authorization state; most
 * fields are loose dictionaries or plain objects, so callers read values by key. Only
 * BranchAuthResult carries behaviour, tracking whether a token is valid and when it last was.
 */
using System;
using System.Collections.Generic;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    public partial class TigerEleHelper
    {

        private class EleResult
        {
            public Dictionary<string, object> body { get; set; }
        }

        private class BranchAuthResult
        {
            public string EleShopId { get; set; }
            public bool Status { get; set; }

            public DateTime PreviousValidTime { get; set; }

            public string Branch_No { get; set; }

            /// <summary>When the result was cached; an invalid one is trusted for 10 minutes from it.</summary>
            public DateTime CacheTime { get; set; }

            /// <summary>
            /// Records the new status; the timestamp moves only on a valid result, so after a false
            /// call PreviousValidTime still holds the last moment the token was valid.
            /// </summary>
            public void SetAccessTokenValid(bool valid)
            {
                Status = valid;
                if (valid)
                    PreviousValidTime = DateTime.Now;
            }
        }

        private class result_item
        {
            public int total { get; set; }

            public int pages { get; set; }

            public string sku_id_offset { get; set; }

            public int page { get; set; }

            /// <summary>
            /// Each entry is one record of the current page, keyed by field name.
            /// </summary>
            public List<Dictionary<string, object>> list { get; set; }
        }

        private class spec_stock
        {
            public long sku_id { get; set; }

            public Dictionary<string, object> spec_stock_list { get; set; }
        }

        private class ele_branch_auth
        {
            public string branch_no { get; set; }

            public string shop_id { get; set; }

            public string app_key { get; set; }

            public string app_secret { get; set; }
        }

        private partial class result_order
        {
            public Object shop { get; set; }

            public List<Object> discount { get; set; }

            public Object user { get; set; }

            public Object order { get; set; }

            /// <summary>
            /// Nested two levels: an outer list of groups, each a list of product records keyed by
            /// field name.
            /// </summary>
            public List<List<Dictionary<string, object>>> products { get; set; }
        }
    }
}
