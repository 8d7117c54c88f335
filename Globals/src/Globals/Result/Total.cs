/*
 * Plain holder of a paged query's totals, filled either through the parameterless constructor and
 * setters or in one call.
 */
namespace Globals.Result
{
    /// <summary>
    /// Page totals of a paged query.
    /// </summary>
    public class Total
    {
        public Total()
        {
        }

        /// <summary>
        /// Values are stored unchecked.
        /// </summary>
        public Total(int totalCount, int totalPage, int page)
        {
            TotalCount = totalCount;
            TotalPage = totalPage;
            Page = page;
        }

        public int TotalCount { get; set; }

        public int TotalPage { get; set; }

        public int Page { get; set; }
    }
}
