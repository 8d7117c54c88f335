using System.Data;

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// Members of ElementaryHelper that its pieces call.
    /// </summary>
    internal partial class ElementaryHelper
    {
        /// <summary>Branch the wholesale sale sheets are saved under (system option CoSaleBranchNo; empty when unset).</summary>
        internal static string GetBranchNo()
        {
            return Ixdenex.MiddleWare.Business.GlobalHelper._Global.GetSysOptionValue("CoSaleBranchNo", "");
        }

        /// <summary>Customer the wholesale sale sheets are saved for (system option CoSaleCustNo; empty when unset).</summary>
        internal static string GetCustNo()
        {
            return Ixdenex.MiddleWare.Business.GlobalHelper._Global.GetSysOptionValue("CoSaleCustNo", "");
        }

        /// <summary>True for the texts that mean "off": empty, 0, false, n, no.</summary>
        internal static bool IsFalseValue(string value)
        {
            string v = (value ?? "").Trim().ToLowerInvariant();
            return v == "" || v == "0" || v == "false" || v == "n" || v == "no";
        }

        /// <summary>Makes the connection usable again before a read: a broken one is closed, a closed one opened.</summary>
        internal static void RefreshConnection(IDbConnection connection)
        {
            if (connection.State == ConnectionState.Broken)
            {
                connection.Close();
            }
            if (connection.State == ConnectionState.Closed)
            {
                connection.Open();
            }
        }
    }
}
