/*
 * Two value types that hold the results of registration checks; they carry values only and contain
 * no logic.
 */
using System;

namespace Ixdenex.Abstracts.Product
{
    public struct CheckOnlineRegistionResult
    {
        public bool CheckResult { get; set; }
        public int LicenseCount { get; set; }
        public DateTime ExpiredTime { get; set; }
    }

    public struct CheckRegistionResult1 
    {
        public bool IsRegistion { get; set; }
        public int LicenseCount { get; set; }
        public bool IsSystemTrial { get; set; }
    }
}
