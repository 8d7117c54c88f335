namespace Tiger.Utility
{
    /// <summary>
    /// Odd helpers of the framework that the middleware calls.
    /// </summary>
    public static class Other
    {
        /// <summary>
        /// Whether an account (a vip id) is one of the test accounts of a function (its code), whose
        /// calls the middleware logs in full. The maker's list of test accounts is not in the first
        /// commit, so no account counts as one.
        /// </summary>
        public static bool IsTest(string id, string code)
        {
            return false;
        }
    }
}
