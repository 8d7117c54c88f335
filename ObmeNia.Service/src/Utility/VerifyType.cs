namespace ObmeNia.Service.Utility
{
    /// <summary>
    /// Answer of SessionManager.VerifySession.
    /// </summary>
    public enum VerifyType
    {
        Success,
        Failed,
        LoseeFficacy
    }
}
