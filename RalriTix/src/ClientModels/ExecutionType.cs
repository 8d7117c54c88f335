namespace RalriTix.ClientModels
{
    /// <summary>
    /// How a remote action's Command is run and what its Result bytes hold. The Get* names are the
    /// sender's (AgentSqlHelper), the Sql* names those the store's agent (AgenHelper) runs;
    /// a pair that gives the same result (DataSet, row count, reader) is one value.
    /// </summary>
    public enum ExecutionType
    {
        GetDataTable,
        GetDataSet,
        GetDataNonQuery,
        GetDataScalar,
        GetDataReader,
        SqlDataSet = GetDataSet,
        SqlDataNonQuery = GetDataNonQuery,
        SqlReader = GetDataReader,
        SqlMainMaster = 5,
        SqlDataScalar,
        SqlDataCustomDataSet,
        SqlString
    }
}
