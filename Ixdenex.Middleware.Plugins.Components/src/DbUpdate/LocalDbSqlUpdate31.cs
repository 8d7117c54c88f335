/*
 * Supplies the schema step for version 31: one guarded batch that creates the es_dzpgift_flow
 * table with a clustered primary key on sheet_no and four single-column indexes. GetSqlList builds
 * a new one-item list on each call, and its contents are the same whatever systemType is passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdenex.Abstracts.DbUpdate.Models;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate31 : UpdateSqlCollection
    {
        public override int Version
        {
            get { return 31; }
        }
        protected override List<UpdateSql> GetSqlList(Abstracts.SystemType systemType)
        {
            // The batch checks sysobjects by name only, with no type filter, so any existing
            // object called es_dzpgift_flow makes it skip the whole block. The indexes sit inside
            // begin...end, so they are created only together with the table and are never added to
            // a table that already exists.
            var list = new List<UpdateSql>
            {
                new UpdateSql(1, @"
                if not exists(select 1 from sysobjects where id = object_id('es_dzpgift_flow'))
                                begin
                                create table es_dzpgift_flow(
	                                sheet_no varchar(20) not null,			  --流水号
                                    branch_no varchar(10) not null,	          --仓库编号
	                                coupon_no varchar(18) not null,	          --电子券编号
                                    item_no varchar(13) not null,	          --货号
	                                oper_date datetime not null,              --操作日期
                                    gen_flag char(1) not null 
	                                
                                PRIMARY KEY CLUSTERED(sheet_no)
                                )
                                create index idx_es_dzpgift_flow_branch_no on es_dzpgift_flow(branch_no)
                                create index idx_es_dzpgift_flow_coupon_no on es_dzpgift_flow(coupon_no)
                                create index idx_es_dzpgift_flow_item_no on es_dzpgift_flow(item_no)
                                create index idx_es_dzpgift_flow_operdate on es_dzpgift_flow(oper_date)
                                end
                ")

            };
            return list;
        }
    }
}
