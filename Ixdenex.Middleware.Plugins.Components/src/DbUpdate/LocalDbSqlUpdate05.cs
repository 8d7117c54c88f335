/*
 * Supplies the schema-update scripts for version 5: it adds three columns to dzq_receive_coupon
 * and then sets Integral to zero on every row.
 */
using System.Collections.Generic;
using Ixdenex.Abstracts;
using Ixdenex.Abstracts.DbUpdate;
using Ixdenex.Abstracts.DbUpdate.Models;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate05 : UpdateSqlCollection
    {
        public override int Version => 5;
        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {

            // Step 1 checks syscolumns for each column before adding it, so a database that
            // already has ShopNo, ExcludedShopNo or Integral skips that add instead of failing.
            // Step 2 then fills Integral, which step 1 added as nullable, with 0 on all rows.
            var list = new List<UpdateSql>
            {
                new UpdateSql(1,
@"
                if not exists(select 1 from syscolumns where id=object_id('dzq_receive_coupon') and name='ShopNo')
                begin
                alter table dzq_receive_coupon add ShopNo varchar(300) ;
                end;
                if not exists(select 1 from syscolumns where id=object_id('dzq_receive_coupon') and name='ExcludedShopNo')
                begin
                alter table dzq_receive_coupon add ExcludedShopNo varchar(300) ;
                end;
                if not exists(select 1 from syscolumns where id=object_id('dzq_receive_coupon') and name='Integral')
                begin
                alter table dzq_receive_coupon add Integral decimal(10,4) null;
                end;
                "),
                 new UpdateSql(2,
@"update dzq_receive_coupon set Integral=0;"),
            };
            return list;
        }
    }
}
