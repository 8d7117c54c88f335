namespace zNiI4E5BCtDIeX2ZOu
{
    /// <summary>
    /// Stand-in for the obfuscator's missing lookup of the strings this assembly keeps hidden
    /// (Alipay2Helper.GetText, the property names of the ServiceReference1 replies). The hidden
    /// strings are not decoded here: each lookup answers an opaque marker naming the string's
    /// number, so nothing the maker hid is restored.
    /// </summary>
    internal static class JvcPLNnlO0s99rHu6y
    {
        internal static object HoWxXgoKb(int id)
        {
            return "<hidden string " + id + ">";
        }
    }
}

namespace AEJ1l2HXek8M6gJJN1
{
    /// <summary>
    /// Stand-in for the obfuscator's runtime start-up that the ServiceReference1 reply types call
    /// first in their constructors; there is nothing to start here.
    /// </summary>
    internal static class i8QO9lNqVxxLTYJrQy
    {
        internal static void kEd0MiJzSdgEA()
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
        private static void lCXuoLGa9fo8ara7Jcv(NoCashierStoreBindItemNoResultInfo info)
        {
        }
    }

    public partial class NoCashierStoreResultInfo
    {
        private static void Mq64J52n4NfviEmctCO(NoCashierStoreResultInfo info)
        {
        }
    }
}

namespace Ixdenex.Global
{
    /// <summary>
    /// Stand-in for the missing lookup of the hidden texts by number (the SQL that
    /// AlipayHelper.SaveAlipaySetting assembles). Nothing is decoded: each number answers an opaque
    /// marker, so that SQL does not run against a real database.
    /// </summary>
    internal static class Language
    {
        internal static string ToString(int id)
        {
            return "<hidden string " + id + ">";
        }

        /// <summary>
        /// A hidden format text: the marker, followed by the values it would have held.
        /// </summary>
        internal static string ToString(int id, params object[] args)
        {
            return "<hidden string " + id + "> " + string.Join(" ", args);
        }
    }
}
