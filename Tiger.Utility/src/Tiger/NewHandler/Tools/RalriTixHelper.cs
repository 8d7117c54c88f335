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
        /// The cloud's current time (the middleware service's MiddleWareController.SnycDateTime). The cloud is not
        /// reachable from here: it throws, and the caller retries later.
        /// </summary>
        public static System.DateTime GetTigerServiceDateTime(int tryTimes)
        {
            throw new System.InvalidOperationException("RalriTix cloud service not available");
        }

        /// <summary>An item's PLU data from the cloud's app mall (the middleware service's MiddleWareBase.GetItemPlu); not reachable, so it throws.</summary>
        public static object GetItemPluInfo(string itemNo, int tryTimes)
        {
            throw new System.InvalidOperationException("RalriTix cloud service not available");
        }

        /// <summary>A registered product's action on the cloud (the middleware service's pay settings: BestPay, CIB); not reachable, so it throws and the settings stay closed.</summary>
        public string GetTigerNormalAction(string serialNo, string action, bool httpsTls, int tryTimes)
        {
            throw new System.InvalidOperationException("RalriTix cloud service not available");
        }

        /// <summary>
        /// A serial's online register on the cloud (010 CheckSelfPosRegister). A licence check: the
        /// cloud is not reachable from here, so it always refuses.
        /// </summary>
        public static RalriTix.ClientModels.ResultInfo GetTigerOnLineRegister(string serialNo, int tryTimes)
        {
            return new RalriTix.ClientModels.ResultInfo(false, "RalriTix cloud service not available");
        }

        /// <summary>Whether the cloud lets these merchants (a JSON list) pay as another ISV's shops (the middleware service's YunPayHelper); not reachable, so it answers no and payment stays closed.</summary>
        public static RalriTix.ClientModels.ResultInfo CheckAlipayOtherISVShopPay(string merIdsJson, int tryTimes)
        {
            return new RalriTix.ClientModels.ResultInfo(false, "RalriTix cloud service not available");
        }

        /// <summary>As GetTigerNormalAction, under the second product name.</summary>
        public string GetIxdenexNormalAction(string serialNo, string action, bool httpsTls, int tryTimes)
        {
            throw new System.InvalidOperationException("RalriTix cloud service not available");
        }
    }
}
