using System;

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

        public void LoadCloudPayArgs(CloudPayArgs args) { GetCloudPayArgs(args); }
        public void ReloadCloudPayArgs(CloudPayArgs args) { GetCloudPayArgs(args); }
        public CloudPayFeaturesDescription HttpGetFeatures() { return GetCloudPayFeatures(); }
        public CloudPayFeaturesDescription GetFeatures(int maxHours) { return GetCloudPayFeaturesFromDb(maxHours); }
        public bool CheckTestPayOpend() { return CheckIsTestEnvironment(); }
        public bool TryEnableTestPay(bool enable, Action onSucced) { return SetTestEnvironment(enable, onSucced); }
        public ActionResp CheckUsedChannels(string[] channelIdArray) { return VerifyChannels(channelIdArray); }
        public ActionResp SwitchArea(CloudpaySwitchAreaRequest request) { return NotifyCloudpayAreaSwitch(request); }
        public void SaveTransformRecord(string guid, string areaId, DateTime time) { SaveTrans(guid, areaId, time); }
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
    }
}
