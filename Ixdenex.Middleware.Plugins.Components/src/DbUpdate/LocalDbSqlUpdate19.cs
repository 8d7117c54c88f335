/*
 * Version 19 repeats the version 18 definition of esc_share_customer and its index under the same
 * sysobjects guard. It creates them only on a database where that table is still absent.
 */
using System;
using System.Collections.Generic;
using Ixdenex.Abstracts.DbUpdate.Models;
using Ixdenex.Abstracts;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate19 : UpdateSqlCollection
    {
        public override int Version
        {
            get
            {
                return 19;
            }
        }

        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {
            // Unlike version 18, the third argument is empty even though the script creates a
            // table. The create table and create index run only together, inside one begin and end
            // block.
            return new List<UpdateSql>()
            {
            new UpdateSql(1, @"
            if not exists (select 1 from  sysobjects  where  id = object_id('esc_share_customer') and  type = 'U')
                begin
            create table esc_share_customer (
               Id                   varchar(32)          not null,
               TenantId             varchar(20)          not null,
               CustomerNo           varchar(20)          not null,
               ShareCustomerNo      varchar(20)          not null,
               CreateTime           datetime             not null,
               constraint PK_ESC_SHARE_CUSTOMER primary key (Id)
            )

            create index index_esc_share_customer on esc_share_customer (
            TenantId ASC,
            CustomerNo ASC,
            ShareCustomerNo ASC
            )
            end

            ", "")
            };
        }
    }
}
