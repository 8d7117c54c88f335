namespace Ixdenex.MiddleWare.Business
{
    /// <summary>
    /// Stand-in for the hardware dongle (加密狗) helper: the device is not here, and GlobalHelper
    /// only creates it; no caller uses a member of it.
    /// </summary>
    public class ZenreRelDogHelper
    {
    }
}
