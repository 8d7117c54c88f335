using Ixdenex.MiddleWare.Models;
using Newtonsoft.Json;
using Ixdenex.MiddleWare.Business.LogService;
using Newtonsoft.Json.Linq;
using System.Web;
using Tiger.Utility.Product;
using Ixdenex.MiddleWare.Business;
using Tiger.Utility.DbAccess;
using Ixdenex.MobileReport.ClientModels;
using Ixdenex.Global;

namespace Ixdenex.MiddleWare.Service.BLL.LeShua
{
    public partial class SubmitOrderAndPayHelper
    {
        #region 根据终端号、商户号查询终端状态
        /// <summary>
        /// 根据终端号、商户号查询终端状态
        /// </summary>
        private static partial class LeshuaTerminalIdService
        {
            /// <summary>
            /// Groups the six fields that together identify one payment terminal. Every field may
            /// be null, and a null field is written into the keys as an empty segment.
            /// </summary>
            public class PayTerminalIdentity
            {
                /// <summary>
                /// 渠道ID
                /// </summary>
                public string channel_id { get; set; }

                /// <summary>
                /// 特约商户
                /// </summary>
                public string mch_id { get; set; }

                /// <summary>
                /// 终端类型
                /// </summary>
                public string terminal_type { get; set; }

                /// <summary>
                /// 平台ID
                /// </summary>
                public string tenant_id { get; set; }

                /// <summary>
                /// 组件出厂标识号
                /// </summary>
                public string branch_no { get; set; }

                /// <summary>
                /// POS终端号
                /// </summary>
                public string pos_no { get; set; }

                // The registration's own fields, as CreateDeviceId fills and SaveDevice stores them.
                public string action { get; set; }
                public string serial_no { get; set; }
                public string client_sn { get; set; }

                /// <summary>
                /// Builds the key for everything except the POS number, so all terminals that share
                /// channel, merchant, type, platform and branch get the same prefix.
                /// </summary>
                public string BuildTerminalBranchKey()
                {
                    // The trailing dash is part of the prefix. With values c, m, t, p and b the
                    // result is "c-m-t-p-b-".
                    string type = $"{channel_id}-{mch_id}-{terminal_type}-{tenant_id}-{branch_no}-";
                    return type;
                }

                /// <summary>
                /// 组合商户号+终端号
                /// </summary>
                /// <returns></returns>
                public string BuildKey()
                {
                    // This adds another dash after the prefix's trailing one, so the full key has
                    // a double dash before the POS number. For example, "c-m-t-p-b--9". Changing
                    // either separator changes every key that is built.
                    string key = $"{BuildTerminalBranchKey()}-{pos_no}";
                    return key;
                }
            }
            /// <summary>
            /// 请求结果
            /// </summary>
            public enum TerminalActionResult
            {
                /// <summary>
                /// 请求成功状态码
                /// </summary>
                Succed = 0,
                /// <summary>
                /// 请求失败
                /// </summary>
                Faild = 1,
                /// <summary>
                /// 商户号错误
                /// </summary>
                ErrorMchId = 2,
                /// <summary>
                /// 终端设备无销售权限
                /// </summary>
                StopService = 3,
                /// <summary>
                /// 网络超时或异常, 等待继续重试
                /// </summary>
                Retry = 9,
                /// <summary>
                /// 处理失败/未知错误
                /// </summary>
                LocalError = 99
            }
            /// <summary>
            /// 请求结果
            /// </summary>
            public struct ActionResp<T>
            {
                /// <summary>
                /// Because this is a struct, a default instance has state 0, which is Succed. A
                /// response that was never filled in therefore reads as a success.
                /// </summary>
                public TerminalActionResult state { get; set; }
                public T result { get; set; }
                /// <summary>
                /// The enum values are not contiguous (0 to 3, then 9 and 99), so compare against
                /// the named members rather than ranges.
                /// </summary>
                public string message { get; set; }
                /// <summary>
                /// 请求延时休眠毫秒数
                /// </summary>
                public int? delay { get; set; }
            }
        }
        #endregion
        /// <summary>
        /// Quantity and price are kept here as text.
        /// </summary>
        private class item
        {
            /// <summary>
            /// 商品ID
            /// </summary>
            public string goods_id { get; set; }
            /// <summary>
            /// 商品名称
            /// </summary>
            public string goods_name { get; set; }
            /// <summary>
            /// 数量
            /// </summary>
            public string quantity { get; set; }
            /// <summary>
            /// 单价
            /// </summary>
            public string price { get; set; }

            // The names of the POS item text (itemString) that SubmitOrderAndPay reads.
            public string name { get; set; }
            public string itemcode { get; set; }
            public string number { get; set; }
        }

        /// <summary>
        /// Unlike item, quantity and price are whole numbers here, so fractional values cannot be
        /// held.
        /// </summary>
        private class new_item
        {
            /// <summary>
            /// 商品ID
            /// </summary>
            public string goods_id { get; set; }
            /// <summary>
            /// 商品名称
            /// </summary>
            public string goods_name { get; set; }
            /// <summary>
            /// 数量
            /// </summary>
            public int quantity { get; set; }
            /// <summary>
            /// 单价
            /// </summary>
            public int price { get; set; }

            // The gateway's short item names that SubmitOrderAndPay sends.
            public string p_n { get; set; }
            public string p_id { get; set; }
            public string p_p { get; set; }
            public int p_num { get; set; }
        }
    }
}
