namespace Ixdenex.MiddleWare.Business.CloudPay
{
    /// <summary>
    /// The pay system's account data for a new result: none has been returned by a login yet.
    /// </summary>
    public static class ReturnResp
    {
        public static SysResp AgentSysRespCfgGet()
        {
            return new SysResp();
        }
    }
}
