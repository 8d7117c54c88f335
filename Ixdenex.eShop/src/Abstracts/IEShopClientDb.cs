/*
 * Declares a remote database contract in which SQL text travels with parameters packed into a byte
 * array and every result comes back as bytes. Each statement method takes a DbTransProxy alongside
 * the SQL, and CommitTrans and RollbackTrans take that same type. Most calls come in synchronous
 * and Task-returning pairs. Other members read key-value system options, push bulk updates as
 * streams, fetch a plugin log and request a door opening.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalriDex;
using GalriDex.Models;
using Ixdenex.eShop.Abstracts.Rpc;
using Ixdenex.eShop.DbSchema.Models;
using System.IO;

namespace Ixdenex.eShop.Abstracts
{
    public interface IEShopClientDb
    {
        /// <summary>
        /// The statement methods differ only in how the result is shaped (non-query, scalar, data
        /// reader, table or set), so callers must decode the returned bytes to match the method
        /// they chose.
        /// </summary>
        [Method(CompressRequest = true)]
        byte[] ExecuteNonQuery(string sql, byte[] parameters, DbTransProxy trans);
        [Method(CompressRequest = true)]
        byte[] ExecuteScalar(string sql, byte[] parameters, DbTransProxy trans);
        byte[] QueryDataReader(string sql, byte[] parameters, DbTransProxy trans);
        [Method(CompressRequest = true)]
        Task<byte[]> QueryDataReaderAsync(string sql, byte[] parameters, DbTransProxy trans);
        [Method(CompressRequest = true)]
        byte[] QueryDataTable(string sql, byte[] parameters, DbTransProxy trans);
        [Method(CompressRequest = true)]
        byte[] QueryDataSet(string sql, byte[] parameters, DbTransProxy trans);
        [Method(CompressRequest = true)]
        Task<byte[]> ExecuteNonQueryAsync(string sql, byte[] parameters, DbTransProxy trans);
        [Method(CompressRequest = true)]
        Task<byte[]> ExecuteScalarAsync(string sql, byte[] parameters, DbTransProxy trans);
        [Method(CompressRequest = true)]
        Task<byte[]> QueryDataTableAsync(string sql, byte[] parameters, DbTransProxy trans);
        [Method(CompressRequest = true)]
        Task<byte[]> QueryDataSetAsync(string sql, byte[] parameters, DbTransProxy trans);
        /// <summary>
        /// Because they take the same DbTransProxy type as the statement methods, one handle can
        /// carry several statements before being committed or rolled back.
        /// </summary>
        int CommitTrans(DbTransProxy trans);
        int RollbackTrans(DbTransProxy trans);
        Task<int> CommitTransAsync(DbTransProxy trans);
        Task<int> RollbackTransAsync(DbTransProxy trans);
        /// <summary>
        /// 获取SysOption
        /// </summary>
        /// <param name="keys">要获取的key值，如果为null,则忽略key条件</param>
        /// <returns>key-value返回值</returns>
        Dictionary<string, string> GetSysOptions(string[] keys);
        Task<Dictionary<string, string>> GetSysOptionsAsync(string[] keys);
        /// <summary>
        /// UpdateDb is the only member whose Method attribute sets a RequestSize.
        /// </summary>
        [Method(RequestSize = ContentSize.Size12M)]
        DbUpdateResult UpdateDb(Stream data);

        /// <summary>
        /// 批量导入积分，根据积分组合类型更新积分
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        DbUpdateResult BulkCopyToCusDBAndUpdatePoint(Stream data);
        Stream GetPluginLog(DateTime date,  bool errorFlag);
        OpenDoorResult OpenDoor(string cardId,int openType);
    }
}
