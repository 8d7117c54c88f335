
namespace Ixdenex.MiddleWare.Business.CloudPay
{
    /// <summary>
    /// What the window's cloud pay screens (FrmCloudPayConfig and its button handlers) keep beside
    /// the utility and read from it.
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
    /// The name of the pay configuration the window's transform page shows.
    /// </summary>
    public partial class CloudPayArgs
    {
        /// <summary>
        /// The name of the pay configuration the transform opened, shown beside it; nothing in the
        /// stored options holds it, so it stays empty until a caller sets it.
        /// </summary>
        public string configName { get; set; }
    }
}
