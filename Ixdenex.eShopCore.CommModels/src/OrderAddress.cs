/*
 * Holds one delivery address tied to an order. It implements ISyncEntity<string>, so sync code
 * keys it by Id, scopes it by TenantId, reads its update time from ModifyTime and gets the fixed
 * version "2". ToString builds a one-line label: the consignee, the phone number or numbers in
 * brackets, one space, and then the address parts joined with no separators.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 线上订单收货地址表
    /// </summary>
    public class OrderAddress : ISyncEntity<string>
    {
        /// <summary>
        /// 地址标识
        /// </summary>
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// 租户Id
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo { get; set; } = string.Empty;

        /// <summary>
        /// 是否订单原始地址(否=地址簿)
        /// </summary>
        public bool OriginalFlag { get; set; }

        /// <summary>
        /// 是否可用
        /// </summary>
        public bool AvailableFlag { get; set; }

        /// <summary>
        /// 收货人姓名
        /// </summary>
        public string Consignee { get; set; } = string.Empty;

        /// <summary>
        /// 省洲
        /// </summary>
        public string Province { get; set; } = string.Empty;

        /// <summary>
        /// 城市
        /// </summary>
        public string City { get; set; } = string.Empty;

        /// <summary>
        /// 區
        /// </summary>
        public string District { get; set; } = string.Empty;

        /// <summary>
        /// 镇街
        /// </summary>
        public string Town { get; set; }

        /// <summary>
        /// 手机
        /// </summary>
        public string MobileNo { get; set; }

        /// <summary>
        /// 电话
        /// </summary>
        public string Telephone { get; set; }

        /// <summary>
        /// E-Mail
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// 具体地址
        /// </summary>
        public string Address { get; set; } = string.Empty;

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// 所在区域编码
        /// </summary>
        public string Region { get; set; }

        /// <summary>
        /// 坐标
        /// </summary>
        public string Coordinate { get; set; }

        /// <summary>
        /// 坐标文本
        /// </summary>
        public string CoordinateAddress { get; set; }

        /// <summary>
        /// Example: Consignee "Li", MobileNo "139", Telephone empty, Province "P", City "C",
        /// District "D", Town null, Address "A" gives "Li[139] PCDA". Appending a null string to a
        /// StringBuilder adds nothing, so null parts drop out without an exception.
        /// </summary>
        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append(Consignee);
            // When both numbers are present, both are shown, mobile first, separated by a slash.
            if (!string.IsNullOrEmpty(MobileNo) && !string.IsNullOrEmpty(Telephone))
            {
                builder.Append($"[{MobileNo}/{Telephone}]");
            }
            else
            {
                // Otherwise the non-empty one is used, with mobile preferred. If both are null or
                // empty, interpolation turns the value into an empty string and the label still
                // gets "[]".
                var no = string.IsNullOrEmpty(MobileNo) ? Telephone : MobileNo;
                builder.Append($"[{no}]");
            }
            builder.Append(" ");
            builder.Append(Province);
            builder.Append(City);
            builder.Append(District);
            // Town is the only part with an explicit emptiness check; the other parts are appended
            // as they are.
            if(!string.IsNullOrEmpty(Town))
            {
                builder.Append(Town);
            }
            builder.Append(Address);
            return builder.ToString();
        }

        public string GetKey()
        {
            return Id;
        }

        public string GetTenantId()
        {
            return TenantId;
        }

        public DateTime GetUpdateTime()
        {
            return ModifyTime;
        }

        /// <summary>
        /// The version is a constant for the type, not per row.
        /// </summary>
        public string GetVersion()
        {
            return "2";
        }
    }
}
