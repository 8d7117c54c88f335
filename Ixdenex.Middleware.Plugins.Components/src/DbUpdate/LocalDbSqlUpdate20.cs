/*
 * Version 20 is one SQL Server script of five guarded steps. It adds Coordinate to
 * esc_order_address, adds OrderThirdState, DriverJobnum and DriverPhoto to esc_order_delivery, and
 * redefines ExpressNo as nullable varchar(30).
 */
using System;
using System.Collections.Generic;
using Ixdenex.Abstracts.DbUpdate.Models;
using Ixdenex.Abstracts;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate20 : UpdateSqlCollection
    {
        public override int Version
        {
            get
            {
                return 20;
            }
        }
        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {
            // The four add steps are skipped once their column exists. The ExpressNo guard is true
            // whenever that column exists, so its alter column runs on every pass. Changing
            // ExpressNo to varchar(30) fails if any stored value is longer than 30 characters, and
            // making it nullable lets later rows leave it empty.
            return new List<UpdateSql>()
            {
            new UpdateSql(1, @"
                if not exists(select 1 from syscolumns where id=object_id('esc_order_address') and name='Coordinate')
                begin
                    alter table esc_order_address add Coordinate varchar(100) null;
                end
                if not exists(select 1 from syscolumns where id=object_id('esc_order_delivery') and name='OrderThirdState')
                begin
                    alter table esc_order_delivery add OrderThirdState int null;
                end
                if not exists(select 1 from syscolumns where id=object_id('esc_order_delivery') and name='DriverJobnum')
                begin
                    alter table esc_order_delivery add DriverJobnum varchar(30) null;
                end
                if not exists(select 1 from syscolumns where id=object_id('esc_order_delivery') and name='DriverPhoto')
                begin
                    alter table esc_order_delivery add DriverPhoto varchar(150) null;
                end
                if exists(select 1 from syscolumns where id=object_id('esc_order_delivery') and name='ExpressNo')
                begin
                    alter table esc_order_delivery alter column ExpressNo varchar(30) null;
                end
                ", @""),
            };
        }
    }
}
