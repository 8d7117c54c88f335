using System;

namespace Ixdenex.MiddleWare.Service.BLL.lib
{
    /// <summary>
    /// Declares no constructors, so it can only be built with no message; catch it by type to keep
    /// it apart from other errors.
    /// </summary>
    public class WxPayException : Exception
    {
    }
}
