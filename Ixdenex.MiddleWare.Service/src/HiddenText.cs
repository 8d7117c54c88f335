// Stand-in for the texts the code keeps hidden behind numbers: the obfuscator's lookup
// (Get(n), also for Ixdenex.MiddleWare.UI) and the per-class readers that call it
// (DecryptString(n), GetText(n)). Nothing is decoded: each hands
// on to the suite's one hidden-string stand-in (Globals' Crypto.Resources.EmbeddedCrypto), whose
// marker "#n" equals no real value, so a job that needs the hidden text stops where it is used.
global using static Ixdenex.MiddleWare.Service.HiddenText;

namespace Ixdenex.MiddleWare.Service
{
    public static class HiddenText
    {
        public static string Get(int id)
        {
            return (string)global::Crypto.Resources.EmbeddedCrypto.ReadEmbeddedString(id);
        }

        public static string DecryptString(int id)
        {
            return Get(id);
        }

        public static string GetText(int id)
        {
            return Get(id);
        }
    }
}
