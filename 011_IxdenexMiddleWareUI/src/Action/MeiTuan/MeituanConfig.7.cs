using System;
using System.Windows.Forms;
using Ixdenex.TOBPService.Client;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.UI.ServiceReference1;
using Ixdenex.TOBPService.Client.Abstracts;
using Ixdenex.TOBPService.Client.Abstracts.Models;

namespace Ixdenex.MiddleWare.UI.Action.MeiTuan
{
    public partial class MeituanConfig : UserControl
    {
        /// <summary>
        /// Row for a store branch to bind. Tag carries arbitrary caller data alongside the branch
        /// number and name.
        /// </summary>
        public class BranchBindInfo
        {
            public string BranchNo { get; set; }

            public string BranchName { get; set; }

            public object Tag { get; set; }


        }

        /// <summary>
        /// Flat display row for a staged product, carrying the TOBPTempSku it describes in source.
        /// </summary>
        public class DisplaySku
        {
            public string sku_code { get; set; }

            public string spu_code { get; set; }

            public string cat_code { get; set; }

            public string cat_name { get; set; }

            public string item_name { get; set; }

            public string upc { get; set; }

            public string spec { get; set; }

            public string unit { get; set; }

            /// <summary>
            /// Nullable, so a row with no price stays distinct from a price of zero.
            /// </summary>
            public decimal? price { get; set; }

            public TOBPTempSku source { get; set; }

            public string batch_no { get; set; }
        }
    }
}
