/*
 * String keys that requests put in a result's ErrKey. Each value equals its constant's name except
 * DatabaseLogTitle, whose value is "Database", so clients compare against these exact words.
 */
namespace ObmeNia.Service.Resource
{
    /// <summary>Error keys of the requests' answers (ErrKey).</summary>
    public static class Message
    {
        public const string PARAM_ERROR = "PARAM_ERROR";
        public const string JSON_FORMAT_ERROR = "JSON_FORMAT_ERROR";
        public const string SUPPLIER_ADD_EXISTS = "SUPPLIER_ADD_EXISTS";
        public const string SUPPLIER_ADD_ERROR = "SUPPLIER_ADD_ERROR";
        public const string NOT_FIND_JOIN_TYPE = "NOT_FIND_JOIN_TYPE";
        public const string COM_ERROR = "COM_ERROR";
        public const string RecordNotFound = "RecordNotFound";
        public const string DatabaseLogTitle = "Database";
    }
}
