using Ixdenex.eShopCore.UIDesigner.Plugin.Model.Enums;

namespace Ixdenex.eShopCore.UIDesigner.Plugin.Model.Domain
{
    /// <summary>
    /// Tag类型的分页查询参数
    /// </summary>
    public class PagePathPaginationParameter : PaginationParameter
    {
        /// <summary>
        /// 页面编号
        /// </summary>
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// 网点编号
        /// </summary>
        public string BranchNo { get; set; }

        /// <summary>
        /// PagePath类型
        /// </summary>
        public PagePathType PagePathType { get; set; }
    }
}
