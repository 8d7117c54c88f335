using System;

namespace Ixdenex.MobileReport.ClientModels
{
    /// <summary>
    /// A SQL parameter as it travels; the transported form and its conversion to SqlParameter
    /// (ToSqlParameter) are those of RalriTix.ClientModels.SqlParameterBase.
    /// </summary>
    [Serializable]
    public class SqlParameterBase : RalriTix.ClientModels.SqlParameterBase
    {
    }
}
