/*
 * Defines the designer plugin's status codes and response envelopes, plus a static factory that
 * builds them. UIDesignerResponse carries only Code and Message, UIDesignerResponse<TResult> adds
 * Data, and UIDesignerPageResponse adds TotalNum on top of that. Each factory method fixes Code
 * for one outcome, so callers choose a method by result rather than setting Code themselves. The
 * status values match the HTTP codes of the same meaning: 200, 500 and 401.
 */
using System.Collections.Generic;

namespace Ixdenex.eShopCore.UIDesigner.Plugin.Model
{
    /// <summary>
    /// 响应码
    /// </summary>
    public enum UIDesignerResponseStatus
    {
        /// <summary>
        /// 操作成功
        /// </summary>
        SUCCESS = 200,

        /// <summary>
        /// 操作失败
        /// </summary>
        ERROR = 500,

        /// <summary>
        /// 没有权限
        /// </summary>
         UNAUTHORIZED = 401
    }

    /// <summary>
    /// 响应数据工厂
    /// </summary>
    public class UIDesignerResponseFactory
    {
        /// <summary>
        /// 成功响应
        /// </summary>
        /// <returns></returns>
        public static UIDesignerResponse Success()
        {
            // Used when an operation has nothing to return, since this type has no Data member.
            return new UIDesignerResponse { Code = UIDesignerResponseStatus.SUCCESS, Message = "操作成功" };
        }
        /// <summary>
        /// 成功响应（有返回数据）
        /// </summary>
        public static UIDesignerResponse<TResult> Success<TResult>(TResult data, string msg = "操作成功")
        {
            // msg defaults to the same success text as the parameterless overload but may be
            // replaced, while data is stored as given, including null.
            return new UIDesignerResponse<TResult> { Code = UIDesignerResponseStatus.SUCCESS, Message = msg, Data = data };
        }

        /// <summary>
        /// 失败响应
        /// </summary>
        public static UIDesignerResponse Error(string message)
        {
            return new UIDesignerResponse { Code = UIDesignerResponseStatus.ERROR, Message = message };
        }

        /// <summary>
        /// 失败响应（有返回数据）
        /// </summary>
        public static UIDesignerResponse<TResult> Error<TResult>(string message)
        {
            // Data stays at default(TResult), for example null for a reference type or 0 for int,
            // so callers must check Code before reading it.
            return new UIDesignerResponse<TResult> { Code = UIDesignerResponseStatus.ERROR, Message = message };
        }

        /// <summary>
        /// 没有权限操作的响应
        /// </summary>
        public static UIDesignerResponse<TResult> Unauthorized<TResult>(string message)
        {
            // Like the error variants, this leaves Data at its default value.
            return new UIDesignerResponse<TResult> { Code = UIDesignerResponseStatus.UNAUTHORIZED, Message = message };
        }

        /// <summary>
        /// 表范列表的响应
        /// </summary>
        public static UIDesignerPageResponse<TResult> PageSuccess<TResult>(IEnumerable<TResult> result, int records)
        {
            // records is the overall total, not the length of result: for page 2 of 45 rows at 20
            // per page, result holds 20 items and records is 45.
            return new UIDesignerPageResponse<TResult>(UIDesignerResponseStatus.SUCCESS, result, records, "操作成功");
        }

        /// <summary>
        /// 表范列表的响应
        /// </summary>
        public static UIDesignerPageResponse<TResult> PageError<TResult>(string message)
        {
            // Data is null and TotalNum is 0, so callers must check Code before iterating Data.
            return new UIDesignerPageResponse<TResult>(UIDesignerResponseStatus.ERROR, null, 0, message);
        }
    }

    /// <summary>
    /// 响应体（有返回数据类型）
    /// </summary>
    public class UIDesignerResponse<TResult> : UIDesignerResponse
    {
        /// <summary>
        /// 返回数据
        /// </summary>
        public TResult Data { get; set; }
    }

    /// <summary>
    /// 响应体
    /// </summary>
    public class UIDesignerResponse
    {
        /// <summary>
        /// 响应码
        /// </summary>
        public UIDesignerResponseStatus Code { get; set; }
        /// <summary>
        /// 响应消息
        /// </summary>
        public string Message { get; set; }
    }
}
