/*
 * Version 26 is one SQL Server script that creates esc_share_reward_promoter_map only when no user
 * table of that name exists.
 */
using System;
using System.Collections.Generic;
using Ixdenex.Abstracts.DbUpdate.Models;
using Ixdenex.Abstracts;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate26 : UpdateSqlCollection
    {
        public override int Version
        {
            get
            {
                return 26;
            }
        }

        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {
            // Each row pairs an OfflineUserId with an OnlineUserId, both varchar(32), along with a
            // StateFlag bit and a CreateTime, all not null. Only Id is keyed, through the default
            // clustered primary key, so the same user pair can appear in more than one row.
            return new List<UpdateSql>()
            {
            new UpdateSql(1, @"
            if not exists (select 1 from  sysobjects  where  id = object_id('esc_share_reward_promoter_map') and type = 'U')
                begin
                create table esc_share_reward_promoter_map (
                   Id                   varchar(32)          not null,
                   TenantId             varchar(20)          not null,
                   OfflineUserId        varchar(32)          not null,
                   OnlineUserId         varchar(32)          not null,
                   StateFlag            bit                  not null,
                   CreateTime           datetime             not null,
                   constraint PK_ESC_SHARE_REWARD_PROMOTER_M primary key (Id)
                )
                end
            ", "")
            };
        }
    }
}
