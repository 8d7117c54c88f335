/*
 * Version 28 is one SQL Server script that adds three nullable columns to esc_order: TableNo
 * varchar(6), MealNumber int and MealMethod tinyint.
 */
using System;
using System.Collections.Generic;
using Ixdenex.Abstracts.DbUpdate.Models;
using Ixdenex.Abstracts;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate28 : UpdateSqlCollection
    {
        public override int Version
        {
            get
            {
                return 28;
            }
        }

        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {
            // Each column has its own syscolumns guard, so a database that already has some of
            // them gets only the missing ones. TableNo holds at most 6 characters, and tinyint
            // limits MealMethod to 0 through 255.
            return new List<UpdateSql>()
            {
            new UpdateSql(1, @"
                if not exists(select 1 from syscolumns where id=object_id('esc_order') and name='TableNo')
                 begin
                      alter table esc_order add TableNo varchar(6) null;
                 end;
                if not exists(select 1 from syscolumns where id=object_id('esc_order') and name='MealNumber')
                 begin
                      alter table esc_order add MealNumber int null;
                 end;
                if not exists(select 1 from syscolumns where id=object_id('esc_order') and name='MealMethod')
                 begin
                      alter table esc_order add MealMethod tinyint null;
                 end
                ", "")
            };
        }
    }
}
