namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 在线会员用户基础信息请求对象
    /// </summary>
    public class OnlineUserModiRequest
    {
        /// <summary>
        /// 昵称
        /// </summary>
        public string UserName { get; set; } = string.Empty;

        /// <summary>
        /// 性别
        /// </summary>
        public string? Sex { get; set; }

        /// <summary>
        /// 生日
        /// </summary>
        public string? Birthday { get; set; }

        /// <summary>
        /// 门店
        /// </summary>
        public string? BranchNo { get; set; }

        /// <summary>
        /// 会员地址
        /// </summary>
        public string? Address { get; set; }

        /// <summary>
        /// 证件
        /// </summary>
        public string? IdNo { get; set; }

        /// <summary>
        /// 头像
        /// </summary>
        public string AvatarUrl { get; set; } = string.Empty;

        /// <summary>
        /// Mail
        /// </summary>
        public string? MailAddr { get; set; }

        /// <summary>
        /// 用户头像信息
        /// </summary>
        public UserAvatarFile? AvatarFile { get; set; }
    }

    /// <summary>
    /// 头像Json信息
    /// </summary>
    public class UserAvatarFile
    {
        /// <summary>
        /// 文件名
        /// </summary>
        public string? FileName { get; set; }

        /// <summary>
        /// 头像文件
        /// </summary>
        public string? Base64 { get; set; }

        /// <summary>
        /// 扩展名
        /// </summary>
        public string? FileExt { get; set; } 
    }

    /// <summary>
    /// 修改绑定的会员卡请求
    /// </summary>
    public class ChangBindVipCardRequest
    {
        /// <summary>
        /// 在线用户id
        /// </summary>
        public string? OnlineUserId { get; set; }

        /// <summary>
        /// 预留发展会员卡id
        /// </summary>
        public string? NewCardId { get; set; }
    }

    /// <summary>
    /// 存储公众号openId请求对象
    /// </summary>
    public class SaveGzhOpenIdRequest
    {
        /// <summary>
        /// 公众号openId
        /// </summary>
        public string? GzhOpenId { get; set; }
    }

    /// <summary>
    /// Both fields are nullable strings with no validation attribute.
    /// </summary>
    public class EditUserLimitClassNoRequest
    {
        /// <summary>
        /// 用户Id
        /// </summary>
        public string? UserId { get; set; }

        /// <summary>
        /// 等级编码
        /// </summary>
        public string? LimitClassNo { get; set; }
    }
}
