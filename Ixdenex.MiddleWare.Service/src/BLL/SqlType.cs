namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// The statement CreateSqlHelper.GetAttributeSql builds from a model's members.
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
