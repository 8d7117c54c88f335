/*
 * Declares private nested types for a paged order result: a list of loosely typed entries, plus
 * page values held as strings.
 */
using System;
using System.Collections.Generic;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    public partial class TigerEleHelper
    {

        private partial class result_order
        {
        }

        private class result_order_list
        {
            /// <summary>
            /// Each entry maps field names to untyped values.
            /// </summary>
            public List<Dictionary<string, Object>> list { get; set; }
            public string page { get; set; }
            public string pages { get; set; }
            public string total { get; set; }

        }
    }
}
