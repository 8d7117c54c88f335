namespace Ixdenex.MiddleWare.Business
{
    /// <summary>
    /// 服务器模式：中心服务器提供的子系统与服务见 MWName.GetProvideServices。
    /// </summary>
    public enum ServiceModel
    {
        CentralServer = 0
    }
}
