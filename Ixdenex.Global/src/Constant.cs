using System;
using System.IO;

namespace Ixdenex.Global
{
    /// <summary>
    /// Fixed paths of this assembly.
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// The system hosts file that HostsHelper reads and rewrites (Windows' drivers\etc\hosts;
        /// /etc/hosts where Mono runs on Unix).
        /// </summary>
        public static readonly string HOSTS_PATH = Path.DirectorySeparatorChar == '\\'
            ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), @"drivers\etc\hosts")
            : "/etc/hosts";
    }
}
