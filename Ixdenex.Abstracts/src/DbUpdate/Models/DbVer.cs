/*
 * A two-part schema version: the major Ver, and as SubVer the last applied ExecuteIndex.
 */
namespace Ixdenex.Abstracts.DbUpdate.Models
{
    public struct DbVer
    {
        /// <summary>
        /// 主数据库版本
        /// </summary>
        public int Ver { get; set; }
        public int SubVer { get; set; }
    }
}
