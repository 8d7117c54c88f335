/*
 * Version 27 is one SQL Server script that adds a nullable PayIntegral decimal(16,4) column to
 * esc_coupon_buy_scheme_record, the table created in version 15, when syscolumns shows it missing.
 */
using System;
using System.Collections.Generic;
using Ixdenex.Abstracts.DbUpdate.Models;
using Ixdenex.Abstracts;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate27 : UpdateSqlCollection
    {
        public override int Version
        {
            get
            {
                return 27;
            }
        }

        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {
            // Rows written before this column existed read NULL.
            return new List<UpdateSql>()
            {
            new UpdateSql(1, @"
                if not exists(select 1 from syscolumns where id=object_id('esc_coupon_buy_scheme_record') and name='PayIntegral')
                 begin
                      alter table esc_coupon_buy_scheme_record add  PayIntegral decimal(16,4) null;
                 end
                ", "")
            };
        }
    }
}
