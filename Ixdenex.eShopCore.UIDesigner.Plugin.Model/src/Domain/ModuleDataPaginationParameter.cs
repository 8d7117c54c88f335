using Ixdenex.eShopCore.UIDesigner.Plugin.Model.Enums;

namespace Ixdenex.eShopCore.UIDesigner.Plugin.Model.Domain
{
    /// <summary>
    /// 模块数据相关的分页查询请求参数
    /// </summary>
    public class ModuleDataPaginationParameter : PaginationParameter
    {
        /// <summary>
        /// 页面编号
        /// </summary>
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// 网点号
        /// </summary>
        public string BranchNo { get; set; }

        /// <summary>
        /// 模块类型
        /// </summary>
        public Enums.ModuleType ModuleType { get; set; }

        /// <summary>
        /// 拓展类型
        /// </summary>
        public ExtendType ExtendType { get; set; }

        /// <summary>
        /// 拓展唯一标识
        /// </summary>
        public int? ExtendTag { get; set; }

        /// <summary>
        /// A bool, so a request that leaves it out arrives as false. This class gives it no meaning
        /// of its own, and it is not part of the shared paging base.
        /// </summary>
        public bool DesignerFlag { get; set; }
    }
}
