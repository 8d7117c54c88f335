/*
 * Defines response envelopes that carry a code and a message. A paged form adds a sequence of
 * results and a total count, and a further paged form adds an extra payload. Factory methods set
 * the code for each outcome. Paged constructors that take data mark the response SUCCESS, and the
 * error factories replace Code afterwards through object initializers.
 */
using System.Collections.Generic;

namespace Ixdenex.eShopCore.Abstracts
{
    public class ShopCoreResponse
    {
        public ShopCoreResponse()
        {
        }

        public ShopCoreResponse(ShopCoreResponseType code, string msg)
        {
            Code = code;
            Msg = msg;
        }

        public ShopCoreResponseType Code { get; set; }

        public string Msg { get; set; }
    }

    public class ShopCorePageResponse<TResult> : ShopCoreResponse
    {
        public ShopCorePageResponse()
        {
        }
        /// <summary>
        /// records is stored as TotalNum just as given, whatever the number of items in data.
        /// </summary>
        public ShopCorePageResponse(IEnumerable<TResult> data, int records)
        {
            Data = data;
            TotalNum = records;
            Code = ShopCoreResponseType.SUCCESS;
        }

        public ShopCorePageResponse(ShopCoreResponseType code, string message = null)
        {
            Code = code;
            // A null message becomes an empty string, so Msg is never null from this constructor.
            Msg = message ?? string.Empty;
        }

        public IEnumerable<TResult> Data { get; set; }

        public int TotalNum { get; set; }
    }

    public class ShopCorePageResponse<TResult, TExtend> : ShopCorePageResponse<TResult>
        where TExtend : class, new()
    {
        /// <summary>
        /// The base constructor sets Code to SUCCESS; callers that need another code must assign it
        /// after construction.
        /// </summary>
        public ShopCorePageResponse(IEnumerable<TResult> data, TExtend extend, int records) : base(data, records)
        {
            Extend = extend;
        }
        public TExtend Extend { get; set; }
    }

    public class ShopCoreResponseFactory
    {
        public static ShopCoreResponse Success()
        {
            // The non-generic success message ends with an exclamation mark, unlike the generic
            // overload's default.
            return new ShopCoreResponse(ShopCoreResponseType.SUCCESS, "操作成功!");
        }

        public static ShopCoreResponse Error(string msg)
        {
            return new ShopCoreResponse(ShopCoreResponseType.ERROR, msg);
        }

        public static ShopCoreResponse<TResult> Error<TResult>(TResult data, string msg)
        {
            return new ShopCoreResponse<TResult>(ShopCoreResponseType.ERROR, data, msg);
        }

        public static ShopCoreResponse<TResult> Success<TResult>(TResult data, string msg = "操作成功")
        {
            return new ShopCoreResponse<TResult>(ShopCoreResponseType.SUCCESS, data, msg);
        }

        public static ShopCoreResponse<TResult> Error<TResult>(string msg)
        {
            return new ShopCoreResponse<TResult>(ShopCoreResponseType.ERROR, msg);
        }

        public static ShopCoreResponse<TResult> Unauthorized<TResult>(string msg)
        {
            return new ShopCoreResponse<TResult>(ShopCoreResponseType.UNAUTHORIZED, msg);
        }

        public static ShopCoreResponse<TResult> Unauthorized<TResult>(TResult result, string msg)
        {
            return new ShopCoreResponse<TResult>(ShopCoreResponseType.UNAUTHORIZED, result, msg);
        }

        public static ShopCorePageResponse<TResult> PageSuccess<TResult>(IEnumerable<TResult> result, int records)
        {
            return new ShopCorePageResponse<TResult>(result, records);
        }

        /// <summary>
        /// Uses the constructor that leaves Data null and TotalNum at 0.
        /// </summary>
        public static ShopCorePageResponse<TResult> PageError<TResult>(string message = "操作失败")
        {
            return new ShopCorePageResponse<TResult>(ShopCoreResponseType.ERROR, message);
        }

        public static ShopCorePageResponse<TResult, Textend> PageError<TResult, Textend>(string message = "操作失败")
            where Textend : class, new()
        {
            // The initializer runs after the constructor, so ERROR replaces the SUCCESS set by the
            // base constructor; Data is null, Extend is null because Textend is a class, and
            // TotalNum is 0.
            return new ShopCorePageResponse<TResult, Textend>(null, default(Textend), 0)
            {
                Code = ShopCoreResponseType.ERROR,
                Msg = message
            };

        }

        public static ShopCorePageResponse<TResult, Textend> PageSuccess<TResult, Textend>(IEnumerable<TResult> result, Textend textend, int records)
            where Textend : class, new()
        {
            // Code is already SUCCESS from the base constructor; the initializer sets it again.
            return new ShopCorePageResponse<TResult, Textend>(result, textend, records)
            {
                Code = ShopCoreResponseType.SUCCESS
            };
        }


        /// <summary>
        /// An unregistered caller is reported with the FORBIDDEN code.
        /// </summary>
        public static ShopCoreResponse UnRegister(string msg)
        {
            return new ShopCoreResponse(ShopCoreResponseType.FORBIDDEN, msg);
        }

        public static ShopCoreResponse Unavailable(string msg)
        {
            return new ShopCoreResponse(ShopCoreResponseType.UNAVAILABLE, msg);
        }


    }
}
