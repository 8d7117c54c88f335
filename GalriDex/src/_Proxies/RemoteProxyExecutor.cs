/*
 * Keeps one proxy instance per service interface and the table of calls awaiting responses, keyed
 * by message id. Pending calls are registered by id, removed singly when no longer awaited or when
 * taken for their response, and failed together by OnChannelClosed.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using GalriDex.Models;
using System.Collections.Generic;

namespace GalriDex._Proxies
{
    internal class RemoteProxyExecutor
    {
        private Dictionary<Type, object> proxyInstances = new Dictionary<Type, object>();
        private ConcurrentDictionary<int, InvokeCache> invokeCaches = new ConcurrentDictionary<int, InvokeCache>();

        public ServiceType GetRemoteProxy<ServiceType>(GalriDex.Models.IBaseChannel channel) where ServiceType : class
        {
            Type type = typeof(ServiceType);
            // The lookup is done inside the lock, which keeps two threads from both building a
            // proxy for one type.
            object instance;
            lock (proxyInstances)
            {
                if (!proxyInstances.TryGetValue(type, out instance))
                {
                    // The channel is bound only when the proxy is first built; later calls for the
                    // same type return that proxy whatever channel they pass.
                    instance = ProxyBuilder.CreateProxy(type);
                    (instance as IRemoteProxy).SetChannel(channel);
                    proxyInstances[type] = instance;
                }
            }
            return (ServiceType)instance;
        }

        public void SetInvokeCache(InvokeCache ic)
        {
            // TryAdd keeps an existing entry, so a second cache with the same MsgId is not stored.
            invokeCaches.TryAdd(ic.MsgId, ic);
        }

        public void RemoveInvokeCache(int invokeId)
        {
            invokeCaches.TryRemove(invokeId, out var cache);
        }

        public InvokeCache TryRemoveInvokeCache(int invokeId)
        {
            if (invokeCaches.TryRemove(invokeId, out var cache))
            {
                return cache;
            }
            return null;
        }

        public void Clear()
        {
            lock (proxyInstances)
            {
                proxyInstances.Clear();
            }
            invokeCaches.Clear();
        }

        public int[] OnChannelClosed()
        {
            if (invokeCaches.Count > 0)
            {
                // Keys and values are copied before SetError runs so the ids can be returned after
                // the table is cleared; null means nothing was pending.
                var invokeIds = invokeCaches.Keys.ToArray();
                foreach (var cache in invokeCaches.Values.ToArray())
                {
                    cache.SetError(RpcConstants.NotConnectedException);
                }
                invokeCaches.Clear();
                return invokeIds;
            }
            return null;
        }
    }
}
