/*
 * Kinds of database object that a DbObject subclass reports: view, procedure or function.
 */
namespace Ixdenex.Abstracts.DbUpdate.Models
{
    public enum DbObjectType
    {
        View, Procedure, Function
    }
}
