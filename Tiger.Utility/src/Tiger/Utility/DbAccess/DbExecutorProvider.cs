using System.Collections.Concurrent;

namespace Tiger.Utility.DbAccess
{
    /// <summary>
    /// Hands out one SQL Server executor per connection string, made on first request.
    /// </summary>
    public static class DbExecutorProvider
    {
        private static readonly ConcurrentDictionary<string, DbExecutor> executors = new ConcurrentDictionary<string, DbExecutor>();

        public static DbExecutor GetInstance(string connectionString)
        {
            return executors.GetOrAdd(connectionString ?? "", cs => new MSSqlDbExecutor(cs));
        }
    }
}
