/*
 * Version 29 is one SQL Server script that adds a nullable DriverLastCoordinate varchar(100)
 * column to esc_order_delivery when syscolumns shows it missing.
 */
using System;
using System.Collections.Generic;
using Ixdenex.Abstracts.DbUpdate.Models;
using Ixdenex.Abstracts;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate29 : UpdateSqlCollection
    {
        public override int Version
        {
            get
            {
                return 29;
            }
        }
        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {
            // The width matches the varchar(100) Coordinate column added in version 20.
            return new List<UpdateSql>()
            {
            new UpdateSql(1, @"
                if not exists(select 1 from syscolumns where id=object_id('esc_order_delivery') and name='DriverLastCoordinate')
                begin
                    alter table esc_order_delivery add DriverLastCoordinate varchar(100) null;
                end
                ", ""),
            };
        }
    }
}
