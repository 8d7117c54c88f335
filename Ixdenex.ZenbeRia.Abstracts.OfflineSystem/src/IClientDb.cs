using System.Collections.Generic;
using System.Threading.Tasks;
using Ixdenex.ZenbeRia.Abstracts.Models;

namespace Ixdenex.ZenbeRia.Abstracts.OfflineSystem
{
    /// <summary>
    /// The store database as the client side serves it to DbProxy: parameters go in and results
    /// come back as the byte layouts DbProxy reads (row count, scalar, tables, reader, then outputs).
    /// </summary>
    public interface IClientDb
    {
        /// <summary>
        /// Each call has an async twin with the same arguments. Parameter and result bytes must
        /// keep the layouts DbProxy reads, so both sides change together.
        /// </summary>
        byte[] ExecuteNonQuery(string sql, byte[] parameters, DbTransProxy trans);
        Task<byte[]> ExecuteNonQueryAsync(string sql, byte[] parameters, DbTransProxy trans);
        byte[] ExecuteScalar(string sql, byte[] parameters, DbTransProxy trans);
        Task<byte[]> ExecuteScalarAsync(string sql, byte[] parameters, DbTransProxy trans);
        byte[] QueryDataReader(string sql, byte[] parameters, DbTransProxy trans);
        Task<byte[]> QueryDataReaderAsync(string sql, byte[] parameters, DbTransProxy trans);
        byte[] QueryDataSet(string sql, byte[] parameters, DbTransProxy trans);
        Task<byte[]> QueryDataSetAsync(string sql, byte[] parameters, DbTransProxy trans);
        byte[] QueryDataTable(string sql, byte[] parameters, DbTransProxy trans);
        Task<byte[]> QueryDataTableAsync(string sql, byte[] parameters, DbTransProxy trans);

        /// <summary>
        /// Commit and rollback take a DbTransProxy instead of a connection, like the statement
        /// calls above.
        /// </summary>
        int CommitTrans(DbTransProxy trans);
        Task<int> CommitTransAsync(DbTransProxy trans);
        int RollbackTrans(DbTransProxy trans);
        Task<int> RollbackTransAsync(DbTransProxy trans);

        /// <summary>
        /// Keys go in as an array and come back as a key-to-value dictionary.
        /// </summary>
        Dictionary<string, string> GetSysOptions(string[] keys);
        Task<Dictionary<string, string>> GetSysOptionsAsync(string[] keys);
        Task<string> GetPriceTag(string branchNo, string barcode, string tag_name, Dictionary<string, object> data);
        Task<string> RequestNewHandler(string method, string postdata);
        Task<ZjjHandlerResult> RequestZbZjjHandler(string sql);
        Task<string> PrintTicketNew(string branchNo, string flowNo);
        Task<AjaxResp<List<DsctbarList>>> GetZKMList(SelectZKMRequest request);
        Task<AjaxResp<DsctbarResult>> PrintZKM(PrintZKMRequest request);
    }
}
