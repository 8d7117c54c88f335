using System;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.Abstracts
{
    /// <summary>
    /// 数据同步的服务器文件路径解析器
    /// </summary>
    public interface IDataSyncPathResolver
    {
        /// <summary>
        /// 获取指定同步数据文件的完整名称
        /// </summary>
        /// <param name="tenantKey"></param>
        /// <param name="syncId"></param>
        /// <param name="objectType"></param>
        /// <returns></returns>
        string GetSyncDataFileName(string tenantKey, Guid syncId, SyncObjectType objectType);
        /// <summary>
        /// 获取指定租户数据文件的根目录
        /// </summary>
        /// <param name="tenantKey"></param>
        /// <returns></returns>
        string GetDirectory(string tenantKey);
        /// <summary>
        /// 获取指定租户的指定同步的存放数据的目录
        /// </summary>
        /// <param name="tenantKey"></param>
        /// <param name="syncId"></param>
        /// <returns></returns>
        string GetDirectory(string tenantKey, Guid syncId);
        /// <summary>
        /// 删除指定同步点上传的数据
        /// </summary>
        /// <param name="tenantKey"></param>
        /// <param name="syncId"></param>
        void DeleteSyncInfo(string tenantKey, Guid syncId);
    }
}
