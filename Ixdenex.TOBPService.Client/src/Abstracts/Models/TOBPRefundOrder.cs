/*
 * Database record of a refund against a platform order. GetSrcOrderKey builds the record key from
 * platform, branch and order id, RefundIds turns the comma-separated refund_ids column into an
 * array cached on first read, and CheckEquals compares a stored record with a newly built one
 * field by field.
 */
using System;
using Ixdenex.TOBPService.Client.Abstracts;
using Ixdenex.TOBPService.Client.Abstracts.ApiModels;

namespace Ixdenex.TOBPService.Client.Abstracts.Models
{
    /// <summary>
    /// 从数据库中读取的订单类型，注意如果保持空状态，必须置为空，否则数据库操作出错
    /// </summary>
    public class TOBPRefundOrder
    {
        /// <summary>
        /// 记录源订单的唯一键（由下单客户端的id和order_id组成）
        /// </summary>
        public string src_order_key { get; set; }
        /// <summary>
        /// 租户标识
        /// </summary>
        public string tenant_id { get; set; }
        /// <summary>
        /// 平台标识
        /// </summary>
        public string platformId { get; set; }
        /// <summary>
        /// 门店标识
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 第三方订单id
        /// </summary>
        public string refund_ids { get; set; }
        /// <summary>
        /// wm订单id
        /// </summary>
        public string order_id { get; set; }
        /// <summary>
        /// 退款状态 0申请退款 5同意退款 9驳回 不要更改，必须和退款的状态一样的
        /// </summary>
        public string refund_status { get; set; }
        /// <summary>
        /// 退款单内容
        /// </summary>
        public string json { get; set; }
        /// <summary>
        /// 是否保存成功，0：未保存 1：保存成功
        /// </summary>
        public bool saved_flag { get; set; }
        /// <summary>
        /// 备注1  用于记录修改时间戳
        /// </summary>
        public string remark1 { get; set; }
        /// <summary>
        /// 备注2
        /// </summary>
        public string remark2 { get; set; }

        public string err_spus { get; set; }

        public string err_skus { get; set; }
        /// <summary>
        /// 退款原始订单的创建时间
        /// </summary>
        public DateTime? order_time { get; set; }
        /// <summary>
        /// 数据库记录生成时间
        /// </summary>
        public DateTime create_time { get; set; }

        /// <summary>
        /// Cache for RefundIds; once set it is never rebuilt, so later changes to refund_ids are
        /// not reflected.
        /// </summary>
        private string[] Refund_Ids;
        public string[] RefundIds
        {
            get
            {
                // Splits on commas and drops empty entries: "11,,22," gives ["11", "22"]; an empty
                // string gives an empty array, which is then cached.
                if (Refund_Ids == null && refund_ids != null)
                {
                    Refund_Ids = refund_ids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                }
                if (Refund_Ids != null)
                {
                    return Refund_Ids;
                }
                // When refund_ids is null, nothing is cached and the shared empty array is
                // returned, so callers can iterate without a null check.
                return EmptyOrders;
            }
        }
        private static readonly string[] EmptyOrders = new string[0];

        /// <summary>
        /// Key is platformId, branch_no and order_id joined with underscores: "p1", "001", "123"
        /// gives "p1_001_123"; null parts become empty text, and a null srcOrder throws.
        /// </summary>
        public static string GetSrcOrderKey(TOBPOrder srcOrder)
        {
            return srcOrder.platformId + "_" + srcOrder.branch_no + "_" + srcOrder.order_id;
        }

        /// <summary>
        /// Same format as the TOBPOrder overload, for callers that hold only the three values.
        /// </summary>
        public static string GetSrcOrderKey(string platformId, string branch_no, string order_id)
        {
            return platformId + "_" + branch_no + "_" + order_id;
        }

        /// <summary>
        /// Compares nine fields with ordinal string equality, where null equals null; tenant_id,
        /// saved_flag, err_spus, err_skus, order_time and create_time are not compared. A null
        /// argument throws.
        /// </summary>
        public bool CheckEquals(TOBPRefundOrder newRefundOrder)
        {
            return this.src_order_key == newRefundOrder.src_order_key
                && this.platformId == newRefundOrder.platformId
                && this.branch_no == newRefundOrder.branch_no
                && this.refund_ids == newRefundOrder.refund_ids
                && this.order_id == newRefundOrder.order_id
                && this.refund_status == newRefundOrder.refund_status
                && this.json == newRefundOrder.json
                && this.remark1 == newRefundOrder.remark1
                && this.remark2 == newRefundOrder.remark2;
        }
    }
}
