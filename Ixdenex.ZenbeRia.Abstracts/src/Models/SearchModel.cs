/*
 * Paging types: a request that turns a page number into skip and take counts, and a one-page
 * result with its total count and summary.
 */
using System.Collections.Generic;

namespace Ixdenex.ZenbeRia.Abstracts.Models
{
    public abstract class PaggingRequest
    {
        public int Page { get; set; }
        public int PageSize { get; set; }
        public int Take
        {
            get { return this.PageSize; }
        }
        public int Skip
        {
            // Pages below 1 count as page 1, so Page 3 with PageSize 20 skips 40, and Page 0 or -2
            // skips 0; PageSize itself is not checked.
            get { return ((Page < 1 ? 1 : Page) - 1) * PageSize; }
        }
    }
    public class PaggingResult<T> where T : class
    {
        public T[] List { get; set; }
        public object Summary { get; set; }
        public int Page { get; set; }
        public int RecordCount { get; set; }
    }

    public class BaseSearchRequest : PaggingRequest
    {
        public string Keyword { get; set; }
    }
}
