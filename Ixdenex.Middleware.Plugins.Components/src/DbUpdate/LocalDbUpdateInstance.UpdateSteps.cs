/*
 * Supplies the base update instance with the local database's SQL update collections,
 * LocalDbSqlUpdate01 through LocalDbSqlUpdate37, as an ordered list.
 */
using System.Collections.Generic;
using Ixdenex.Abstracts.DbUpdate.Models;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    partial class LocalDbUpdateInstance : DbUpdateInstance
    {
        /// <summary>
        /// Builds a new list on every call, with the collections in ascending numeric order.
        /// Nothing here filters or sorts them, so a collection's position in this list is the only
        /// ordering the base class receives from this override.
        /// </summary>
        protected override List<UpdateSqlCollection> GetSqlUpdateCollections()
        {
            return new List<UpdateSqlCollection>
            {
                new LocalDbSqlUpdate01(),
                new LocalDbSqlUpdate02(),
                new LocalDbSqlUpdate03(),
                new LocalDbSqlUpdate04(),
                new LocalDbSqlUpdate05(),
                new LocalDbSqlUpdate06(),
                new LocalDbSqlUpdate07(),
                new LocalDbSqlUpdate08(),
                new LocalDbSqlUpdate09(),
                new LocalDbSqlUpdate10(),
                new LocalDbSqlUpdate11(),
                new LocalDbSqlUpdate12(),
                new LocalDbSqlUpdate13(),
                new LocalDbSqlUpdate14(),
                new LocalDbSqlUpdate15(),
                new LocalDbSqlUpdate16(),
                new LocalDbSqlUpdate17(),
                new LocalDbSqlUpdate18(),
                new LocalDbSqlUpdate19(),
                new LocalDbSqlUpdate20(),
                new LocalDbSqlUpdate21(),
                new LocalDbSqlUpdate22(),
                new LocalDbSqlUpdate23(),
                new LocalDbSqlUpdate24(),
                new LocalDbSqlUpdate25(),
                new LocalDbSqlUpdate26(),
                new LocalDbSqlUpdate27(),
                new LocalDbSqlUpdate28(),
                new LocalDbSqlUpdate29(),
                new LocalDbSqlUpdate30(),
                new LocalDbSqlUpdate31(),
                new LocalDbSqlUpdate32(),
                new LocalDbSqlUpdate33(),
                new LocalDbSqlUpdate34(),
                new LocalDbSqlUpdate35(),
                new LocalDbSqlUpdate36(),
                new LocalDbSqlUpdate37()
            };
        }
    }
}
