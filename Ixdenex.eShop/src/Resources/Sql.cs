namespace Ixdenex.eShop.Resources
{
    /// <summary>
    /// SQL templates of the schema objects (the project's Sql resources): {0} is the object name,
    /// filled in as given. Each drops the object only when it exists, so a drop never fails.
    /// </summary>
    internal static class Sql
    {
        internal static string Schema_DropFunction =>
            "if object_id(N'{0}') is not null and objectproperty(object_id(N'{0}'), N'IsProcedure') = 0 drop function {0}";

        internal static string Schema_DropProcedure =>
            "if object_id(N'{0}') is not null and objectproperty(object_id(N'{0}'), N'IsProcedure') = 1 drop procedure {0}";
    }
}
