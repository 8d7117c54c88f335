namespace Ixdenex.eShop.Abstracts.Rpc
{
    public static partial class DbProxy
    {
        // The typed grid readers are made by DbProxyGridReader.As<...>() over the shared reader;
        // these constructors hand it in.
        public partial class DbProxyGridReader<T1>
        {
            /// <summary>
            /// Keeps a reference to the given reader rather than a copy. Reads through any typed
            /// view therefore move the same position as the shared reader, so results must be read
            /// in order.
            /// </summary>
            internal DbProxyGridReader(DbProxyGridReader reader) { innerReader = reader; }
        }
        public partial class DbProxyGridReader<T1, T2>
        {
            internal DbProxyGridReader(DbProxyGridReader reader) { innerReader = reader; }
        }
        public partial class DbProxyGridReader<T1, T2, T3>
        {
            internal DbProxyGridReader(DbProxyGridReader reader) { innerReader = reader; }
        }
        public partial class DbProxyGridReader<T1, T2, T3, T4>
        {
            internal DbProxyGridReader(DbProxyGridReader reader) { innerReader = reader; }
        }
        public partial class DbProxyGridReader<T1, T2, T3, T4, T5>
        {
            internal DbProxyGridReader(DbProxyGridReader reader) { innerReader = reader; }
        }
        public partial class DbProxyGridReader<T1, T2, T3, T4, T5, T6>
        {
            internal DbProxyGridReader(DbProxyGridReader reader) { innerReader = reader; }
        }
        public partial class DbProxyGridReader<T1, T2, T3, T4, T5, T6, T7>
        {
            internal DbProxyGridReader(DbProxyGridReader reader) { innerReader = reader; }
        }
    }
}
