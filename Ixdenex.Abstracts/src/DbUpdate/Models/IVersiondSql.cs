namespace Ixdenex.Abstracts.DbUpdate.Models
{
    /// <summary>
    /// Lets the selector stamp a set version onto a statement without exposing a public setter.
    /// </summary>
    public interface IVersiondSql
    {
        /// <summary>
        /// 设置数据库演变装入的版本
        /// </summary>
        /// <param name="ver"></param>
        void SetVersion(int ver);
    }
}
