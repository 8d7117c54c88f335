using System.Threading.Tasks;

namespace GalriDex
{
    /// <summary>
    /// 信道令牌验证
    /// </summary>
    public delegate Task<ValidateResponse> ChannelTokenValidate(RpcChannel channel, string tokenString);
}
