namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    /// <summary>
    /// The return code of the third-party card system's web service (ThirdWebservice) that
    /// ZYTKThirdWebserviceHelper reads as success. Its value is not in the callers: "0" is assumed,
    /// and any other code is looked up with GetErrTxt, as the callers do.
    /// </summary>
    internal static class PubConstant
    {
        internal const string RETURN_SUCCESSED = "0";
    }
}
