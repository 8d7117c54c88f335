namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// The statement CreateSqlHelper.GetAttributeSql builds from a model's members. Missing from the
    /// first commit, written from its callers.
    /// </summary>
    public enum SqlType
    {
        Select,
        Insert,
        Update,
        Delete,
        Create,
    }
}
