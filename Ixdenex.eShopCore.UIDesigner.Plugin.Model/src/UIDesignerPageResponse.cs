/*
 * Extends the data-carrying response with a total record count, so one paged reply holds the
 * current page's items in Data and the number of records across all pages in TotalNum.
 */
using System.Collections.Generic;

namespace Ixdenex.eShopCore.UIDesigner.Plugin.Model
{
    /// <summary>
    /// 分页响应
    /// </summary>
    public class UIDesignerPageResponse<TResult> : UIDesignerResponse<IEnumerable<TResult>>
    {
        /// <summary>
        /// 分页响应
        /// </summary>
        public UIDesignerPageResponse(UIDesignerResponseStatus status, IEnumerable<TResult> data, int records, string message)
        {
            Code = status;
            Data = data;
            // The count is stored as given and not checked against the size of data.
            TotalNum = records;
            Message = message;
        }
        /// <summary>
        /// 总记录数
        /// </summary>
        public int TotalNum { get; set; }
    }
}
