using Globals.Result;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Models;
using ObmeNia.Service.Utility;

namespace ObmeNia.Service.Request
{
    public class ba_version_request : base_request, IRequest
    {
        #region Params
        public string app_type { get; set; }

        /// <summary>
        /// Clients must learn whether to upgrade before they can hold a session, so no session
        /// check is made.
        /// </summary>
        public override bool VerifySession => false;

        #endregion Params

        #region Execute
        public BaVersion GetVersion()
        {
            string version = Utility.Utility.getCurrentPath("", "UpdateVersion");

            // Only the "BarCode" app type reads a version file; every other type gets null.
            if (app_type == "BarCode")
            {
                version += "/Ver.json";

                if (System.IO.File.Exists(version))
                {
                    // The file's details replace the whole default reply.
                    return Newtonsoft.Json.JsonConvert.DeserializeObject<BaVersion>(System.IO.File.ReadAllText(version));
                }
            }

            return null;
        }
        public string Execute()
        {
            IxdenexResult<BaVersion> ret = new IxdenexResult<BaVersion>();
            // Preset to a forced upgrade, so any app type other than "BarCode", a missing file or
            // a null deserialize result still answers that an upgrade is required.
            ret.Data = new BaVersion() { app_type = app_type, state = "UpgradeForce" };

            BaVersion ver = GetVersion();
            if (ver != null)
            {
                ret.Data = ver;
            }

            ret.Total = new Total(1, 1, 1);

            return Newtonsoft.Json.JsonConvert.SerializeObject(ret);
        }
        #endregion Execute

        public string RequestName()
        {
            return "ba_version_request";
        }
    }
}
