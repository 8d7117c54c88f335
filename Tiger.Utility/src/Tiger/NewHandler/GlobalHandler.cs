using System;
using System.Collections.Generic;

namespace Tiger.NewHandler
{
    /// <summary>
    /// What the maker's cloud registration hands the middleware (010 pay helpers, CylaNexService,
    /// GlobalConsoleHandler): the dates of the functions on trial, the registered function texts and
    /// the pay keys. Stand-in for that licence cloud, which is not reachable from here: nothing is
    /// registered, so no function text is handed out (the callers keep their functions closed), no
    /// trial date is set, and the pay keys are empty.
    /// </summary>
    public static class GlobalHandler
    {
        private static readonly Dictionary<string, string> funcDate = new Dictionary<string, string>();
        private static readonly string middleWareGuid = Guid.NewGuid().ToString("N");

        /// <summary>Function name to the date its trial ends, as the registration gives them.</summary>
        public static Dictionary<string, string> Func_date
        {
            get { return funcDate; }
        }

        /// <summary>This middleware run's own id, used where no product serial is known.</summary>
        public static string MiddleWareGuid
        {
            get { return middleWareGuid; }
        }

        /// <summary>The registered text of a function ("expiry + rights"); the licence cloud always refuses, so it is empty.</summary>
        public static string GetFuncRegText(string funcNo)
        {
            return "";
        }

        public static PayConfig GetPayConfig()
        {
            return new PayConfig();
        }

        /// <summary>The pay keys the registration hands on; empty without one.</summary>
        public class PayConfig
        {
            public string alipay_face_private_key { get; set; } = "";
            public string alipay_face_public_key { get; set; } = "";
            public string fuyou_key { get; set; } = "";
            public string leshua_key { get; set; } = "";
        }
    }
}
