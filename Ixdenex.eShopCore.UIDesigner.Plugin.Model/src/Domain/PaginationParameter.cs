namespace Ixdenex.eShopCore.UIDesigner.Plugin.Model.Domain
{
    /// <summary>
    /// Paging of a designer query: page number from 1 and rows per page; the answer's TotalNum
    /// (UIDesignerPageResponse) tells how many rows there are in all.
    /// </summary>
    public abstract class PaginationParameter
    {
        public int PageNum { get; set; } = 1;

        public int PageSize { get; set; } = 10;
    }
}
