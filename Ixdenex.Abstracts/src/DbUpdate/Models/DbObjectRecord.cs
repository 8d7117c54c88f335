/*
 * One row of the record table: an object name and the MD5 of its create SQL.
 */
namespace Ixdenex.Abstracts.DbUpdate.Models
{
    /// <summary>
    /// 代表DbObject表中的一条值
    /// </summary>
    public class DbObjectRecord
    {
        public string Name { get; set; }

        public string MD5 { get; set; }
    }
}
