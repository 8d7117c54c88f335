using System;

namespace Ixdenex.MobileReport.ClientModels
{
    /// <summary>
    /// The SQL command of an action and its parameters.
    /// </summary>
    [Serializable]
    public class ActionRequestBase
    {
        public string Command { get; set; }

        public SqlParameterBase[] SqlParameters { get; set; }
    }
}
