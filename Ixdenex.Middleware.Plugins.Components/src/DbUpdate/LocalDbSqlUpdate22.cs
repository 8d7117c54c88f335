/*
 * Version 22 is one SQL Server script that adds a nullable CoordinateAddress varchar(100) column
 * to esc_order_address, next to the Coordinate column from version 20, only when syscolumns shows
 * it missing.
 */
using System;
using System.Collections.Generic;
using Ixdenex.Abstracts.DbUpdate.Models;
using Ixdenex.Abstracts;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate22 : UpdateSqlCollection
    {
        public override int Version
        {
            get
            {
                return 22;
            }
        }

        /// <summary>
        /// 获取Sql脚本集合
        /// </summary>
        /// <returns></returns>
        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {
            // Existing orders read NULL in the new column.
            return new List<UpdateSql>()
            {
            new UpdateSql(1, @"
                if not exists(select 1 from syscolumns where id=object_id('esc_order_address') and name='CoordinateAddress')
                begin
                     alter table esc_order_address add CoordinateAddress varchar(100) null;
                end
                ", @""),
            };
        }
    }
}
