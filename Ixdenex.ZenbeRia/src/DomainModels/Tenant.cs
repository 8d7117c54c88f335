/*
 * Domain types built on the database rows: Tenant adds its key, a channel token and per-edition
 * licenses, while MbcLicense reuses the license row unchanged.
 */
using System;
using Ixdenex.ZenbeRia.SystemModels;
using System.Collections.Generic;

namespace Ixdenex.ZenbeRia.DomainModels
{
    public class Tenant : DbModels.mbc_tenant
    {
        /// <summary> 租户Key，本智能版，租户Key就是不变动的TenantKey </summary>
        public string TenantKey => tenant_key;

        /// <summary> 通道Token，无SaaS=TenantKey,有=租户就会多(暂定最大30)种相同Token,中间绑定表要用此字段 </summary>
        public string ChannelToken
        {
            get
            {
                if (saas_flag == false) return TenantKey;
                // With saas_flag true, the token is saas_server_id, for example "s1"; a null
                // server id throws instead of returning null.
                return saas_server_id ?? throw new Exception();
            }
        }

        /// <summary>
        /// Full and ALLEditions share one value, so both address the same entry.
        /// </summary>
        public Dictionary<ZenbeRiaEdition, MbcLicense> Licenses { get; set; }
    }

    public class MbcLicense : DbModels.mbc_license
    {
    }

    public class TenantBranch
    {
        /// <summary> 分店编号 </summary>
        public string Id { get; set; }
        /// <summary> 分店编码 </summary>
        public string Code { get; set; }
        /// <summary> 分店名称 </summary>
        public string Name { get; set; }
    }

    public enum MainSystemType
    {
        /// <summary>
        /// Old is zero, so an unset main_prodtype reads as Old.
        /// </summary>
        Old = 0,
        Dtx = 1,
        Lxtx = 2,
    }
}
