namespace RalriTix.ClientModels
{
    /// <summary>
    /// How a remote action's Command is run and what its Result bytes hold.
    /// </summary>
    public enum ExecutionType
    {
        GetDataTable,
        GetDataSet,
        GetDataNonQuery,
        GetDataScalar,
        GetDataReader
    }
}
