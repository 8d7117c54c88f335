namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// State of one pay call as the middleware reports it (TigerPayResult.state). The first four
    /// keep the order of the pay console's own PayResultState, so a state number means the same on
    /// both sides.
    /// </summary>
    public enum PayResultState
    {
        Success,
        Fail,
        Pending,
        Exception,
        PayFinished,
        Finished,
        Failure,
        Canceled,
        Closed,
        Orderclose,
        Unknow,
        TimeOut,
        ConnectError,
        NetworkException,
        SystemError,
        Forbbiden,
        Criticism,
        WaitForServerResult,
    }
}
