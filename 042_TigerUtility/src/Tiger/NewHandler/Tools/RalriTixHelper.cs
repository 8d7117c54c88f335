namespace Tiger.NewHandler.Tools
{
    /// <summary>
    /// Client of the maker's RalriTix cloud service. The middleware's GlobalHelper holds one
    /// instance (GlobalHelper.RalriTixHelper); its callers' members are added here as their parts
    /// need them.
    /// </summary>
    public class RalriTixHelper
    {
        /// <summary>
        /// The cloud's current time (010 MiddleWareController.SnycDateTime). The cloud is not
        /// reachable from here: it throws, and the caller retries later.
        /// </summary>
        public static System.DateTime GetTigerServiceDateTime(int tryTimes)
        {
            throw new System.InvalidOperationException("RalriTix cloud service not available");
        }
    }
}
