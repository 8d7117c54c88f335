/*
 * Shared message texts for the channel-not-connected case, an unknown error, and an operation that
 * requires administrator credentials which were not supplied.
 */
namespace Ixdenex.ZenbeRia.Abstracts
{
    public class ConstStrings
    {
        /// <summary>
        /// 用于在未授权和登出提示框中的文字
        /// 远程(公司号)通讯组件未连接到移动商务服务器
        /// </summary>
        public const string ErrMsg_ChannelNotConnected = "远程(公司号)通讯组件未连接到移动商务服务器";
        public const string ErrMsg_Unknown = "未知错误";

        public const string ErrMsg_OperationRequireAdmin = "该操作需要管理员权限，未提供帐户或密码";
    }
}
