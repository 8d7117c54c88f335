using System;

namespace Ixdenex.MiddleWare.Service.BLL.OkPaySDK
{
    /// <summary>
    /// Has no members of its own, so it adds nothing to Exception; callers tell it apart only by
    /// catching this type.
    /// </summary>
    public class OKPayException : Exception
    {
    }
}
