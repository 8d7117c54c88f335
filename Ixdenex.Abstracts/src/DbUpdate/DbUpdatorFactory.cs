/*
 * Maps each DatabaseType to a delegate that builds a DbUpdator, preloaded in the static
 * constructor with the MSSql and MySql updators. Create looks up options.DatabaseType and returns
 * null when nothing is registered for it. RegistDbUpdator adds only types not yet present, while
 * UpdateDbUpdator adds or replaces, and all callers share the one static dictionary.
 */
using System;
using System.Collections.Generic;
using Ixdenex.Abstracts.DbUpdate.Models;

namespace Ixdenex.Abstracts.DbUpdate
{
    public class DbUpdatorFactory
    {
        static Dictionary<DatabaseType, Func<DbUpdatorOptions, DbUpdateInstance, DbUpdator>> dic;
        static DbUpdatorFactory()
        {
            dic = new Dictionary<DatabaseType, Func<DbUpdatorOptions, DbUpdateInstance, DbUpdator>>();
            dic.Add(DatabaseType.MSSql, (options,instance) => new MSSqlDbUpdator(options,instance));
            dic.Add(DatabaseType.MySql, (options, instance) => new MySqlDbUpdator(options, instance));
        }

        public static DbUpdator Create(DbUpdatorOptions options, DbUpdateInstance updateInstance)
        {
            // Dispatches on options.DatabaseType only; the instance is passed through unchanged to
            // the chosen delegate.
            if (false == dic.TryGetValue(options.DatabaseType, out var activtor))
                return null;

            return activtor(options, updateInstance);
        }

        public static bool RegistDbUpdator(DatabaseType databaseType, Func<DbUpdatorOptions, DbUpdateInstance, DbUpdator> activtor)
        {
            if (dic.ContainsKey(databaseType))
                return false;
            dic.Add(databaseType, activtor);
            return true;
        }
        public static void UpdateDbUpdator(DatabaseType databaseType, Func<DbUpdatorOptions, DbUpdateInstance, DbUpdator> activtor)
        {
            dic[databaseType] = activtor;
        }
    }
}
