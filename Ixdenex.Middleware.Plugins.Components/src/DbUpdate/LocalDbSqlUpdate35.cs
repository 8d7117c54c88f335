/*
 * Supplies the version 35 step that creates esc_share_reward_scheme_item, a table with a
 * 32-character Id primary key whose eleven columns are all NOT NULL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdenex.Abstracts.DbUpdate.Models;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate35 : UpdateSqlCollection
    {
        public override int Version
        {
            get { return 35; }
        }
        protected override List<UpdateSql> GetSqlList(Abstracts.SystemType systemType)
        {
            // Unlike versions 31 and 32, the guard adds type = 'U', so only an existing user table
            // with this name skips creation. This UpdateSql also takes the table name as a second
            // string argument, which the earlier single-argument steps leave out. No column is
            // nullable and none has a default, so every insert must give a value for each one,
            // including SortId and both decimal(16,4) amounts.
            var list = new List<UpdateSql>
             {
                new UpdateSql(1, @"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_share_reward_scheme_item')
                            and   type = 'U')
                begin
                  create table esc_share_reward_scheme_item (
                   Id                   varchar(32)  not null,
                   TenantId             varchar(20)  not null,
                   SchemeNo             varchar(32)  not null,
                   ItemNo               varchar(20) not null,
                   SubItemNo            varchar(20) not null,
                   ItemName             varchar(100) not null,
                   GiveStoredAmount     decimal(16,4) not null,
                   GiveIntegral         decimal(16,4) not null,
                   SortId               int   not null,
                   ModifierId           varchar(32)   not null,
                   ModifyTime           datetime      not null,
                   constraint pk_esc_share_reward_scheme_item primary key (Id)
                )
                 end;"
                
                , "esc_share_reward_scheme_item")

            };
            return list;
        }
    }
}
