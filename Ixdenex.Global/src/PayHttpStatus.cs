namespace Ixdenex.Global
{
   /// <summary>
   /// Result codes for HTTP calls; only zero means the call succeeded.
   /// </summary>
   public enum PayHttpStatus
    {
        /// <summary>
        /// Zero is the default value of an uninitialised field.
        /// </summary>
        Succed=0,
        ConnectError=1,
        SendError=2,
        ReceiveError=3,
        OtherError=4,
        // The names the middleware service's Alipay helpers read the same outcomes by; the ones
        // that no status above stands for are numbered after the highest.
        Ok = Succed,
        Succeeded = Succed,
        Unknow = ReceiveError,
        Exception = OtherError,
        Accepted = 5,
        PayException = 6
    }
}
