namespace Ixdenex.MiddleWare.Service.TOBPClient
{
    public partial class PBProductJingDongClientService
    {
        /// <summary>
        /// The constructor hands the new instance to Init, which is not part of this source
        /// (nothing in the JingDong client base takes it either), so it stays a declaration only
        /// and the call does nothing.
        /// </summary>
        partial void Init(PBProductJingDongClientService service);
    }
}
