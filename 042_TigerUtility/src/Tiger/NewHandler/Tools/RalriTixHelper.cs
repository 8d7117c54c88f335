namespace Tiger.NewHandler.Tools
{
    /// <summary>
    /// Client of the maker's RalriTix cloud service. The middleware's GlobalHelper holds one
    /// instance (GlobalHelper.RalriTixHelper); its callers' members are added here as their parts
    /// need them.
    /// </summary>
    public class RalriTixHelper
    {
    }
}
