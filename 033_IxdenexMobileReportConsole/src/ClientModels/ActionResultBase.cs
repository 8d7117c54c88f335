using System;
using System.Collections.Generic;

namespace Ixdenex.MobileReport.ClientModels
{
    /// <summary>
    /// An action's response: the serialized DataSet as bytes, with its length, and for a page the
    /// count of all matching rows and the footer sums.
    /// </summary>
    [Serializable]
    public class ActionResultBase
    {
        public bool ResultState { get; set; }

        public string Message { get; set; }

        public List<byte> Result { get; set; }

        public int ResultTotalLength { get; set; }

        /// <summary>Rows matching the search, before paging.</summary>
        public int DataRows { get; set; }

        public List<object> TotalFooterSum { get; set; }

        public List<object> PageFooterSum { get; set; }
    }
}
