namespace Ixdenex.TOBPService.Client.Abstracts
{
    /// <summary>
    /// One page of rows: the rows, the 0-based page index, the total row count and the page count.
    /// </summary>
    public class PaggedResult<T>
    {
        public T[] Data { get; set; }
        public int PageIndex { get; set; }
        public int TotalCount { get; set; }
        public int TotalPage { get; set; }
    }
}
