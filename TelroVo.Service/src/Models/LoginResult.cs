/*
 * Data shapes for POS login. LoginRequest carries what the client sends, and UserEntity receives
 * the cashier row that PosCheckLogin queries with Dapper, matched by column alias to property
 * name. OperatorModel describes a signed-in operator with tenant, store, role, licence and
 * permission fields. PosCheckLogin reads Username and PasswordBasse64 from the request, expecting
 * the password as three leading characters followed by Base64 of its UTF-8 text.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace TelroVo.Service.Models
{
    /// <summary>
    /// 登录请求的实体
    /// </summary>
    public class LoginRequest
    {
        /// <summary>
        /// 租户
        /// </summary>
        public string TenantCode { get; set; }

        /// <summary>
        /// 账户
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// 加密密码
        /// </summary>
        public string PasswordBasse64 { get; set; }

        /// <summary>
        /// 验证码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Text here, while LoginAjaxResult and OperatorModel use the SoftwareProductType enum of
        /// the same name.
        /// </summary>
        public string SoftwareProductType { get; set; }

        /// <summary>
        /// 语言
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// 门店代码
        /// </summary>
        public string OrganizeCode { get; set; }

        /// <summary>
        /// 门店编号
        /// </summary>
        public  string OrganizeId { get; set; }


        /// <summary>
        /// 收款机代码
        /// </summary>
        public string PosCode { get; set; }
        /// <summary>
        /// 计算机名称
        /// </summary>
        public string HostName { get; set; }

        /// <summary>
        /// 上次登录的用户
        /// </summary>
        public string LastLoginUserId { get; set; }

        /// <summary>
        /// 本机标识
        /// </summary>
        public string LocalSigna { get; set; }
    }


    /// <summary>
    /// Properties are filled by alias from the PosCheckLogin query; F_Id has no matching alias
    /// there and stays null, and a null F_EnabledMark is treated like false, a disabled account.
    /// </summary>
    public class UserEntity 
    { 
        /// <summary>
        /// Set to the output of pr_enpty, not to a column of the cashier row.
        /// </summary>
        public  string F_TenantId { get; set; }
        public string F_TenantName { get; set; }
        /// <summary>
        /// F_OrganizeId and F_OrganizeCode both come from the cashier's branch_no.
        /// </summary>
        public  string F_OrganizeId { get; set; }
        public string F_OrganizeName { get; set; }
        public  string F_OrganizeCode { get; set; }
        /// <summary>
        /// Holds the stored cashier_pw as read; the login check compares against Secretkey instead.
        /// </summary>
        public  string Password { get; set; }
        /// <summary>
        /// Result of uf_enptyzz(cashier_pw, 1); PosCheckLogin compares the decoded login password
        /// with this value ordinally.
        /// </summary>
        public  string Secretkey { get; set; }
        public string F_Id { get; set; }
        /// <summary>
        /// 账户
        /// </summary>
        public string F_Account { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        public string F_RealName { get; set; }

        /// <summary>
        /// 有效
        /// </summary>
        public bool? F_EnabledMark { get; set; }
    }


    /// <summary>
    /// Describes a signed-in operator session; nullable members such as F_AuthOrganizeType tell an
    /// unset value apart from zero.
    /// </summary>
    public class OperatorModel
    {
        public string UserId { get; set; }

        public string UserCode { get; set; }

        public string UserName { get; set; }

        public string TenantId { get; set; }
        /// <summary>
        /// 活动的会话数(面向多租户业务逻辑)
        /// </summary>
        public int TenantOnlineCount { get; set; }
        /// <summary>
        /// 活动的会话数(面向会话业务逻辑)
        /// </summary>
        public int OnlineCount { get; set; }

        public ControlTypeEnum ControlType { get; set; }

        /// <summary>
        /// 一次性跳过收银机启动程序
        /// </summary>
        public bool StartPos { get; set; }

        public string TenantName { get; set; }

        public string OrganizeId { get; set; }

        public string OrganizeCode { get; set; }

        public string OrganizeName { get; set; }

        public string RoleId { get; set; }


        /// <summary>
        /// 登录Ip地址
        /// </summary>
        public string LoginIPAddress { get; set; }

        /// <summary>
        /// 登录主机名
        /// </summary>
        public string LoginHostName { get; set; }

        public string MacDress { get; set; }

        public DateTime LoginTime { get; set; }

        public bool IsSystem { get; set; }

        public int platform { get; set; }

        /// <summary>
        /// 当前租户的产品
        /// </summary>
        public SoftwareProductType SystemProductType { get; set; }
        /// <summary>
        /// 软件版本类型
        /// </summary>
        public SoftwareLevelEnum SystemSoftwareLevel { get; set; }
        
        public SoftwareRangeEnum SystemSoftwareRangeEnum { get; set; }

        /// <summary>
        /// 默认语种。
        /// </summary>
        public Language Language { get; set; }

        public List<string> Roles { get; set; }

        public int? F_AuthOrganizeType { get; set; }

        /// <summary>
        /// 按规划数据权限查看门店
        /// </summary>
        public int? F_AuthOrganizeTab { get; set; }

        /// <summary>
        /// Same names as the LookBuyPrice and UpdateBuyPrice flags PosCheckLogin sends in userData,
        /// where they are fixed at false and true.
        /// </summary>
        public bool LookBuyPrice { get; set; }

        public bool UpdateBuyPrice { get; set; }

        public bool HideSuppliers { get; set; }

        public string F_PayServerUrl { get; set; }

        public string F_SoftwareAttribute { get; set; }

        public LoginTypeEnum LoginType { get; set; }

        public bool IsSuper { get; set; }

        public string PosCode { get; set; }

        /// <summary>
        /// Nullable, so having no item-data authorization type is distinct from the enum's default
        /// member.
        /// </summary>
        public AuthItemData? AuthorizedItemDataType { get; set; }

        public int? AuthorizedSupplierType { get; set; }

        public int? AuthorizedCustomerType { get; set; }

        public int F_DbIndependenceFlag { get; set; }

        public int? F_MaxReportDate { get; set; }
    }
}
