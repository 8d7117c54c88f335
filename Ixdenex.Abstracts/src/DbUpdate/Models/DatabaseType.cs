/*
 * Names the database engines an update can target.
 */
namespace Ixdenex.Abstracts.DbUpdate.Models
{
    public enum DatabaseType
    {
        MSSql,
        MySql
    }
}
