// Stand-ins for the obfuscator's pieces that this assembly's files call. Its lookup of the hidden
// strings (Alipay2Helper.GetText, the property names of the ServiceReference1 replies, the texts by
// number below) is the middleware service's HiddenText.Get, which hands on to the suite's one
// hidden-string stand-in (Globals' Crypto.Resources.EmbeddedCrypto): nothing is decoded, each
// number answers the marker "#n", a text that equals no real value.
namespace Ixdenex.MiddleWare.UI.Obfuscator
{
    /// <summary>
    /// Stand-in for the obfuscator's runtime start-up that the ServiceReference1 reply types call
    /// first in their constructors; there is nothing to start here.
    /// </summary>
    internal static class ObfuscatorRuntime
    {
        internal static void Start()
        {
        }
    }
}

namespace Ixdenex.MiddleWare.UI.ServiceReference1
{
    /// <summary>
    /// The obfuscator's per-instance set-up step that the reply constructors call after its
    /// start-up; the reply's fields keep their defaults.
    /// </summary>
    public partial class NoCashierStoreBindItemNoResultInfo
    {
        private static void SetUpInstance(NoCashierStoreBindItemNoResultInfo info)
        {
        }
    }

    public partial class NoCashierStoreResultInfo
    {
        private static void SetUpInstance(NoCashierStoreResultInfo info)
        {
        }
    }
}

namespace Ixdenex.Global
{
    /// <summary>
    /// Stand-in for the missing lookup of the hidden texts by number (the SQL that
    /// AlipayHelper.SaveAlipaySetting assembles). Nothing is decoded: each number answers the
    /// marker "#n", so that SQL does not run against a real database.
    /// </summary>
    internal static class Language
    {
        internal static string ToString(int id)
        {
            return Ixdenex.MiddleWare.Service.HiddenText.Get(id);
        }

        /// <summary>
        /// A hidden format text: the marker, followed by the values it would have held.
        /// </summary>
        internal static string ToString(int id, params object[] args)
        {
            return ToString(id) + " " + string.Join(" ", args);
        }
    }
}
