using System;
using System.IO;

namespace Tiger.NewHandler.Handler
{
    /// <summary>
    /// The framework's dispatcher of the middleware's generic actions (IMiddleWare.TigerActionBack*:
    /// an action type and up to seven text and two binary arguments). The only action its callers
    /// show is "txt" of TigerActionBackByte, whose first argument is a file path and whose answer is
    /// that file's bytes; the other action tables are not part of this source, so any other type
    /// fails with NotSupportedException naming it (the middleware's callers catch and log).
    /// </summary>
    public static class TigerActionHandler
    {
        public static byte[] TigerActionBackByte(string type, string par1, string par2, string par3, string par4, string par5, string par6, string par7, byte[] par8, byte[] par9)
        {
            if (type == "txt")
            {
                return File.ReadAllBytes(par1);
            }
            throw NotSupported("TigerActionBackByte", type);
        }

        public static string TigerActionBackJson(string type, string par1, string par2, string par3, string par4, string par5, string par6, string par7, byte[] par8, byte[] par9)
        {
            throw NotSupported("TigerActionBackJson", type);
        }

        public static string TigerActionBackStr(string type, string par1, string par2, string par3, string par4, string par5, string par6, string par7, byte[] par8, byte[] par9)
        {
            throw NotSupported("TigerActionBackStr", type);
        }

        private static NotSupportedException NotSupported(string method, string type)
        {
            return new NotSupportedException("TigerActionHandler." + method + ": action '" + type + "' is not held by this build");
        }
    }
}
