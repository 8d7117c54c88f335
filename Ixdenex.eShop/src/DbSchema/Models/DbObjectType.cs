namespace Ixdenex.eShop.DbSchema.Models
{
    /// <summary>
    /// 数据库对象类型
    /// </summary>
    public enum DbObjectType:byte
    {
        /// <summary>
        /// 视图
        /// </summary>
        View=0,
        /// <summary>
        /// 函数
        /// </summary>
        Function = 1,
        /// <summary>
        /// 存储过程
        /// </summary>
        Procedure=2
    }
}
