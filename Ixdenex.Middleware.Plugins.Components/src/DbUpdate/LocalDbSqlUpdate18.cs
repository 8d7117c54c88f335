/*
 * Version 18 is one SQL Server script that creates esc_share_customer plus a non-unique index over
 * TenantId, CustomerNo and ShareCustomerNo. Both sit inside one guard, so the index is built only
 * together with a newly created table.
 */
using System;
using System.Collections.Generic;
using Ixdenex.Abstracts.DbUpdate.Models;
using Ixdenex.Abstracts;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate18 : UpdateSqlCollection
    {
        public override int Version
        {
            get
            {
                return 18;
            }
        }

        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {
            // Because the index is created only in that block, a database where the table already
            // existed without the index stays without it. The index lists TenantId first, so SQL
            // Server can seek on it for queries that filter by TenantId.
            return new List<UpdateSql>()
            {
            new UpdateSql(1, @"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_share_customer')
                            and   type = 'U')
                begin
                    create table esc_share_customer (
                   Id                   varchar(32)          not null,
                   TenantId             varchar(20)          not null,
                   CustomerNo           varchar(20)          not null,
                   ShareCustomerNo      varchar(20)          not null,
                   CreateTime           datetime             not null,
                   constraint PK_ESC_SHARE_CUSTOMER primary key (id) );
                    
                    create index index_esc_share_customer on esc_share_customer (
                    TenantId ASC,
                    CustomerNo ASC,
                    ShareCustomerNo ASC
                    );

                end", "esc_share_customer")
            };
        }
    }
}
