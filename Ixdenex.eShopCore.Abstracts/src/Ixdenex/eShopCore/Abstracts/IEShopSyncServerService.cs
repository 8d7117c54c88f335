/*
 * Declares asynchronous calls that move tenant sync data between a client and a server. The upload
 * calls share a tenant key and a sync id, which tie a session's start, per-object-type data
 * chunks, completion and result lookup together. The download calls list task ids after an
 * optional previous id and read each task from a start position. The version lookups map each
 * requested object type to a version string.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixdenex.Abstracts;
using Ixdenex.eShopCore.CommModels.SyncModels;
using Ixdenex.eShopCore.SyncModels;
using GalriDex;
using GalriDex.Models;

namespace Ixdenex.eShopCore.Abstracts
{
    public interface IEShopSyncServerService
    {
        /// <summary>
        /// serverCode defaults to null, so callers can filter by system type alone.
        /// </summary>
        Task<List<EShopTenantSyncInfo>> GetTenants(SystemType type, string serverCode = null);

        Task StartUpload(string tenantKey, SyncInfo syncInfo);

        Task<bool> ContinueUpload(string tenantKey, Guid syncId);

        Task<SyncRecord> GetUploadResult(Guid syncId);

        /// <summary>
        /// Each call carries one object type's raw bytes for the session, plus a flag that travels
        /// with that chunk.
        /// </summary>
        Task SyncData(string tenantKey, Guid syncId, SyncObjectType objectType, bool deleteExists, byte[] data);

        Task<CompleteUploadResponse> CompleteUpload(string tenantKey, Guid syncId);

        /// <summary>
        /// prevTaskId is nullable, so a caller can ask for tasks without naming an earlier one.
        /// </summary>
        Task<Guid[]> GetDownloadTasks(string tenantKey, Guid? prevTaskId);

        /// <summary>
        /// startPos lets a caller read a task's data from an offset rather than from the beginning.
        /// </summary>
        Task<DownloadResponse> DownloadData(string tenantKey, Guid taskId, int startPos);

        /// <summary>
        /// Takes a client key, while the other download calls take a tenant key.
        /// </summary>
        Task ReportDonwloadComplete(string clientKey, Guid taskId);


        Task<string> GetTenantId(string tenantKey);

        /// <summary>
        /// Returns the tenant's server sync point as a whole object, not split per entity type.
        /// </summary>
        Task<ServerSyncPoint> GetUploadPoint(string tenantKey);


        /// <summary>
        /// 获取指定实体的同步版本
        /// </summary>
        /// <param name="types"></param>
        /// <returns>KV 分别为实体对应的同步版本号</returns>
        Task<Dictionary<SyncObjectType, string>> GetSyncEntityVersion(SyncObjectType[] types);

        /// <summary>
        /// 获取本机点检测指定的实体最后同步的实体版本号（零售无变化数据时）
        /// </summary>
        /// <param name="types"></param>
        /// <returns></returns>
        Task<Dictionary<SyncObjectType, string>> GetRemoteDownloadEntityVersion(SyncObjectType[] types);


        /// <summary>
        /// 根据本地中心表是否有变化数据需要待同步推送的数据
        /// </summary>
        /// <param name="uploadTask"></param>
        /// <returns></returns>
        [Method(RequestSize = ContentSize.Size20K)]
        [Obsolete("已经替换，用SyncLocalDataDetailCompleted分片传")]
        Task<bool> UploadLocalDataSyncCompleted(SyncChangedMaster uploadTask);
        /// <summary>
        /// 上传同步明细
        /// </summary>
        /// <param name="detail"></param>
        /// <returns></returns>
        [Method(RequestSize = GalriDex.ContentSize.Size5M)]
        Task<bool> SyncLocalDataDetailCompleted(SyncLocalDataChangedDetail detail);


        /// <summary>
        /// 获取点检测的数据
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<DownloadPointRespones> GetDownloadDataPoint(DownloadDataPointRequest request);

        /// <summary>
        /// 获取需要下载的数据
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<DownloadRespones> GetDownloadData(DownloadRequest request);
    }
}
