namespace Tiger.Utility.Product
{
    /// <summary>
    /// Outcome of an add-on's register-number check (see ProductUtility.ValueAddSoftCheckRegistion1).
    /// </summary>
    public struct CheckRegistionResult1
    {
        public bool IsRegistion { get; set; }
        public int LicenseCount { get; set; }
        public bool IsSystemTrial { get; set; }
    }
}
