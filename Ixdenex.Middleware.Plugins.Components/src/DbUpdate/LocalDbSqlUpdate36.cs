/*
 * Adds an OrderCategory column to esc_order_return, sets its nulls to 0, and redefines text
 * columns on esc_order and esc_order_address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdenex.Abstracts.DbUpdate.Models;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate36 : UpdateSqlCollection
    {
        public override int Version
        {
            get { return 36; }
        }
        protected override List<UpdateSql> GetSqlList(Abstracts.SystemType systemType)
        {
            // Step 2 reads OrderCategory, so it must run after step 1 adds the column. Step 2 has
            // no guard, so each run repeats the backfill and the alters. Making Address not null
            // fails if any row holds a null Address, and any existing value longer than its new
            // width also makes an alter fail.
            var list = new List<UpdateSql>
             {
                new UpdateSql(1, @"
                if not exists(select 1 from syscolumns where id=object_id('esc_order_return') and name='OrderCategory')
                begin
                     alter table esc_order_return add OrderCategory tinyint null;
                end", "" ),
                new UpdateSql(2, @"
                  update esc_order_return set OrderCategory=0 where OrderCategory is null;
                  alter table esc_order alter column CusNote varchar(400);
                  alter table esc_order alter column MerchantNote varchar(40);
                  alter table esc_order_address alter column CoordinateAddress varchar(200); 
                  alter table esc_order_address alter column [Address] varchar(200) not null;")
            
            };
            return list;
        }
    }
}
