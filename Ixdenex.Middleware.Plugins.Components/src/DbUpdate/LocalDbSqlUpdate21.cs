using System;
using System.Collections.Generic;
using Ixdenex.Abstracts.DbUpdate.Models;
using Ixdenex.Abstracts;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    /// <summary>
    /// Version 21: makes esc_shop.District a varchar(50) NOT NULL column.
    /// </summary>
    class LocalDbSqlUpdate21 : UpdateSqlCollection
    {
        public override int Version
        {
            get
            {
                return 21;
            }
        }

        /// <summary>
        /// A NULL District is set to an empty string first; the alter fails on a value longer
        /// than 50 characters.
        /// </summary>
        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {
            return new List<UpdateSql>()
            {
            new UpdateSql(1, @"
                if exists(select 1 from syscolumns where id=object_id('esc_shop') and name='District')
                begin
                    UPDATE esc_shop SET District = '' WHERE District IS NULL;
                    ALTER TABLE esc_shop ALTER COLUMN District varchar(50) NOT NULL;
                end
                ", @""),
            };
        }
    }
}
