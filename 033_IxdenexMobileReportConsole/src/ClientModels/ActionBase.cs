using System;
using System.Collections.Generic;

namespace Ixdenex.MobileReport.ClientModels
{
    /// <summary>
    /// One report query sent by the server: the SQL request, the paging and search asked by the
    /// phone's table (sidePagination "server"), and the response the console fills in.
    /// </summary>
    [Serializable]
    public class ActionBase
    {
        public string Guid { get; set; }

        public ActionRequestBase Request { get; set; }

        public ActionResultBase Response { get; set; }

        /// <summary>"server" when the console pages, sorts and searches the result itself.</summary>
        public string sidePagination { get; set; }

        public string ordername { get; set; }

        /// <summary>asc or desc, appended to ordername.</summary>
        public string order { get; set; }

        public string searchText { get; set; }

        /// <summary>Columns searched by searchText.</summary>
        public string[] ShowColumnNames { get; set; }

        /// <summary>Rows skipped before the page.</summary>
        public int offset { get; set; }

        /// <summary>Rows in the page.</summary>
        public int limit { get; set; }

        /// <summary>Columns summed into the footers.</summary>
        public string[] SumColumnNames { get; set; }

        public List<object> TotalFooterSum { get; set; }

        public List<object> PageFooterSum { get; set; }
    }
}
