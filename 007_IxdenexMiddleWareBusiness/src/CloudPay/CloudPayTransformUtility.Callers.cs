using System;
using Newtonsoft.Json;

namespace Ixdenex.MiddleWare.Business.CloudPay
{
    /// <summary>
    /// The names the window's cloud pay screens (FrmCloudPayConfig, FrmCloudPayConfig4Api) call
    /// the utility by; each hands on to the call of the same job.
    /// </summary>
    public partial class CloudPayTransformUtility
    {
        /// <summary>
        /// The arguments the screen last loaded, kept beside the utility for it.
        /// </summary>
        public CloudPayArgs CloudPayArgs { get; set; }

        /// <summary>
        /// The page of a transform on the pay server, to which the screen appends the transform's
        /// id: the state page the utility queries a transform by (QueryTransformTrans).
        /// </summary>
        public string TransformUrl { get { return this.PayDataSiteUrl + "index.php/api/pay/set/cus_set_state?req_transactionid="; } }

        public void LoadCloudPayArgs(CloudPayArgs args) { GetCloudPayArgs(args); }
        public void ReloadCloudPayArgs(CloudPayArgs args) { GetCloudPayArgs(args); }
        public CloudPayFeaturesDescription HttpGetFeatures() { return GetCloudPayFeatures(); }
        public CloudPayFeaturesDescription GetFeatures(int maxHours) { return GetCloudPayFeaturesFromDb(maxHours); }
        public bool CheckTestPayOpend() { return CheckIsTestEnvironment(); }
        public bool TryEnableTestPay(bool enable, Action onSucced) { return SetTestEnvironment(enable, onSucced); }
        public ActionResp CheckUsedChannels(string[] channelIdArray) { return VerifyChannels(channelIdArray); }
        public ActionResp SwitchArea(CloudpaySwitchAreaRequest request) { return NotifyCloudpayAreaSwitch(request); }
        public void SaveTransformRecord(string guid, string areaId, DateTime time) { SaveTrans(guid, areaId, time); }

        /// <summary>
        /// The area the screen switches to, kept before the server is told (SwitchArea); false
        /// when it could not be saved, and the screen then stops.
        /// </summary>
        public bool CheckSwitchArea(string areaId) { return SaveAreaId(areaId); }

        /// <summary>
        /// Cancels the transform the screen shows: the server deletes it, then the local record.
        /// </summary>
        public ActionResp StartCancelTrans_FirstStep(string transId) { return DeleteTrans(transId); }

        /// <summary>
        /// The tenant (headquarters serial number) the server knows this store by; empty when it
        /// cannot be had, as the test pay page takes it.
        /// </summary>
        public string HttpGetServerTenantId()
        {
            CloudPayActionResult<string> r = GetHeadquarterSerial();
            return r.Succed ? r.Result : "";
        }
    }

    /// <summary>
    /// The names the window's screens read the cloud pay state by.
    /// </summary>
    public partial class CloudPayArgs
    {
        public bool EnableCloudPay { get { return Enabled; } }

        /// <summary>
        /// Cloud pay has taken over from the middleware's own pay (see EnableMiddlewarePay).
        /// </summary>
        public bool IsCloudPayOnly { get { return !EnableMiddlewarePay; } }

        public string GetAreaId() { return AreaId; }

        /// <summary>
        /// The transform this store opened (TransId); empty while there is none.
        /// </summary>
        public string branchNo { get { return TransId; } }

        /// <summary>
        /// The name of the pay configuration the transform opened, shown beside it; nothing in the
        /// stored options holds it, so it stays empty until a caller sets it.
        /// </summary>
        public string configName { get; set; }
    }

    /// <summary>
    /// The name the window's transform page gives the area the transform opens in.
    /// </summary>
    public partial class TransformRequest
    {
        [JsonIgnore]
        public string area { get { return AreaId; } set { AreaId = value; } }
    }
}
