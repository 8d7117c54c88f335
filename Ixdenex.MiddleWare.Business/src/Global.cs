namespace Ixdenex.MiddleWare.Business
{
    /// <summary>
    /// Stand-in for the hardware dongle (加密狗) globals that ZenreRelDogInfo registers with: the
    /// current dog info and the dongle's message controller. The device is not here.
    /// </summary>
    public static class Global
    {
        public static ZenreRelDogInfo Tiger_GloBal_DogInfo;

        public static readonly ZXMessageController Tiger_Global_ZXMessageController = new ZXMessageController();
    }

    /// <summary>
    /// Stand-in for the dongle's message controller: there is no device to listen to, so starting
    /// it does nothing.
    /// </summary>
    public class ZXMessageController
    {
        public void StartZXMessageController()
        {
        }
    }
}
