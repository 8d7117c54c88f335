/*
 * Holds the data shapes shared by the client and server contracts: the AjaxResp success-or-error
 * envelope, the login result and request, user info, precision settings, and the InvokeRequest
 * that names a tenant, type and method to call. The envelope and login types are structs, so
 * default instances exist without any factory call. Copying one duplicates its fields but not the
 * arrays, dictionaries or objects they reference.
 */
using System;
using System.Collections.Generic;
using Ixdenex.Abstracts;
using Ixdenex.ZenbeRia.DomainModels;
using Ixdenex.ZenbeRia.SystemModels;
namespace Ixdenex.ZenbeRia.Abstracts.Models
{
    /// <summary>
    /// default(AjaxResp) has Succed false and Message null, so an unset response reads as a failure
    /// with no message.
    /// </summary>
    public struct AjaxResp
    {
        public bool Succed { get; set; }
        public string Message { get; set; }
        public static AjaxResp CreateSucced()
        {
            return new AjaxResp() { Succed = true, Message = null };
        }
        public static AjaxResp CreateError(string errMsg)
        {
            return new AjaxResp() { Succed = false, Message = errMsg };
        }
        /// <summary>
        /// Message stays null here as well, since the initializer never sets it.
        /// </summary>
        public static AjaxResp<T> CreateSucced<T>(T data)
        {
            return new AjaxResp<T>() { Succed = true, Data = data };
        }
        /// <summary>
        /// T cannot be inferred from a string argument, so callers must name it, as in
        /// AjaxResp.CreateError&lt;int[]&gt;(msg); Data stays default(T).
        /// </summary>
        public static AjaxResp<T> CreateError<T>(string errMsg)
        {
            return new AjaxResp<T>() { Succed = false, Message = errMsg };
        }

    }
    public struct AjaxResp<T>
    {
        public T Data { get; set; }
        public bool Succed { get; set; }
        public string Message { get; set; }
        public static AjaxResp<T> CreateSucced(T data)
        {
            return new AjaxResp<T>() { Succed = true, Data = data };
        }
        public static AjaxResp<T> CreateError(string errMsg)
        {
            return new AjaxResp<T>() { Succed = false, Message = errMsg };
        }
    }

    public enum LogState
    {
        Succed,
        Error,
        RpcError
    }
    /// <summary>
    /// LogState.Succed is the enum's zero value, so a default LoginResult reports State as Succed
    /// with every other field null or zero; a failed result has to set State explicitly.
    /// </summary>
    public struct LoginResult
    {
        public LogState State { get; set; }
        public string ErrorMsg { get; set; }
        public string UserId { get; set; }
        public string TenantId { get; set; }
        public string TenantName { get; set; }
        public string OpenId { get; set; }
        public string UserCode { get; set; }
        public string UserName { get; set; }
        public string Token { get; set; }
        public FlagsData Flags { get; set; }
        public SysCategory? SysCat { get; set; }
        public SystemType? SysType { get; set; }
        public string EnumMd5 { get; set; }
        public ZenbeRiaEdition? Edition { get; set; }
        public TenantBranch[] Branches { get; set; }
        public Dictionary<string, string> Layouts { get; set; }
        public string WebUrl { get; set; }
        public string ItemImagesUrl { get; set; }
        public Precisions Precisions { set; get; }
        public object BindRecords { get; set; } //绑定记录
        public bool IsHeadqutar { get; set; }
        public string OrgId { get; set; }
        public string OrgCode { get; set; }
        public string OrgName { get; set; }
        public string ObsUrl { get; set; }
        public int F_AuthOrganizeType { get; set; }
        public int F_AuthOrganizeTab { get; set; }
        public int AuthorizedItemDataType { get; set; }
        public int AuthorizedCustomerType { get; set; }
        public int SystemProductType { get; set; }
        /// <summary>
        /// Nullable here but a plain int in UserInfo, so copying between the two must handle the
        /// null case.
        /// </summary>
        public int? SystemSoftwareLevel { get; set; }
        /// <summary>
        /// 钉钉绑定接口
        /// </summary>
        public string BindSupperId { set; get; }//绑定供应商分类ID
        public string BindSupperCode { set; get; }//绑定供应商编码
        public string BindSupperName { set; get; }//绑定供应商名称
        public int CooperationType { set; get; } //合作方式(1-连锁、2-代理商、3-品牌方)
    }
    /// <summary>
    /// Three independent int settings with no range checks; a default instance has all three at
    /// zero.
    /// </summary>
    public struct Precisions
    {
        public int Qty { get; set; }
        public int Price { get; set; }
        public int Amount { get; set; }
    }
    /// <summary>
    /// Both arrays start null unless set.
    /// </summary>
    public class FlagsData
    {
        public int[] Ints { get; set; }
        public string[] Strings { get; set; }
    }
    public class UserInfo
    {
        public string TenantKey { get; set; }
        public string UserId { get; set; }
        public string ShopId { get; set; }
        public string ShopCode { get; set; }
        public SystemType SysType { get; set; }

        public FlagsData Flags { get; set; }
        /// <summary>
        /// Computed on every read: true only when ShopCode is exactly "00", so null, "0" or "000"
        /// give false; unlike LoginResult.IsHeadqutar it cannot be set.
        /// </summary>
        public bool IsHeadquarter => ShopCode == "00";
        public string UserName { get; set; }
        public string UserCode { get; set; }
        public int F_AuthOrganizeType { set; get; }
        public int F_AuthOrganizeTab { set; get; }
        public int AuthorizedItemDataType { get; set; }
        public int AuthorizedCustomerType { get; set; }
        public int SystemProductType { set; get; }
        public int SystemSoftwareLevel { set; get; }
        public int F_DbIndependenceFlag { set; get; } //是否独立数据库
        /// <summary>
        /// 钉钉绑定接口
        /// </summary>
        public string BindSupperId { set; get; }//绑定供应商分类ID
        public string BindSupperCode { set; get; }//绑定供应商编码
        public string BindSupperName { set; get; }//绑定供应商名称
    }

    /// <summary>
    /// Conversions looked up through TypeDescriptor for this struct use InvokeRequestConverter.
    /// </summary>
    [global::System.ComponentModel.TypeConverter(typeof(InvokeRequestConverter))]
    public struct InvokeRequest
    {
        /// <summary>
        /// Json is optional and stays null when omitted; the parameterless default instance leaves
        /// every property null.
        /// </summary>
        public InvokeRequest(string tenantKey, string typeName, string methodName, ZenbeRiaEdition? edition, string json = null)
        {
            this.TenantKey = tenantKey;
            this.TypeName = typeName;
            this.MethodName = methodName;
            this.Json = json;
            this.Edition = edition;
        }
        public string TenantKey { get; set; }
        public string TypeName { get; set; }
        public string MethodName { get; set; }
        public string Json { get; set; }
        public ZenbeRiaEdition? Edition { get; set; }
    }

    /// <summary>
    /// Carries both Pwd and PwdBase64; nothing here enforces which one is filled.
    /// </summary>
    public struct AppLoginRequest
    {
        public string TenantKey { set; get; }
        public string DeviceId { get; set; }
        public string UserCode { get; set; }
        public string Pwd { get; set; }
        public string PwdBase64 { get; set; }
        public bool IsBind { get; set; }
    }
}
