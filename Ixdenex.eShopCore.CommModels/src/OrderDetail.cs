/*
 * Represents one ordered item line of an order, linked to its order by OrderNo. Each line holds
 * price, original price, and ordered, finished and returned quantities, plus group-buying and
 * sharing user ids. As an ISyncEntity<string> it is keyed by Id, scoped by TenantId and timed by
 * ModifyTime. PrintDetailAttribute is also declared here; this type and OrderDeliveryDetail put it
 * on properties to describe printed columns.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 订单明细实体
    /// </summary>
    public class OrderDetail : ISyncEntity<string>
    {
        /// <summary>
        /// 订单明细标识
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
        /// 商品编号
        /// </summary>
        [Display(Name = "商品编号")]
        [PrintDetail("商品编号", 100, true, "center")]
        public string ItemNo { get; set; } = string.Empty;

        /// <summary>
        /// 子商品(规格)编号
        /// </summary>
        [Display(Name = "子商品编号")]
        [PrintDetail("子商品编号", 100, true, "center")]
        public string SubItemNo { get; set; } = string.Empty;

        /// <summary>
        /// 商品名
        /// </summary>
        [Display(Name = "商品名称")]
        [PrintDetail("商品名称", 130, true, "center")]
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// 规格
        /// </summary>
        [Display(Name = "规格")]
        public string AttrDesc { get; set; } = string.Empty;

        /// <summary>
        /// 行号
        /// </summary>
        [Display(Name = "行号")]
        [PrintDetail("行号", 100, true, "center")]
        public short LineNo { get; set; }

        /// <summary>
        /// 售价
        /// </summary>
        [Display(Name = "售价")]
        [PrintDetail("售价", 100, true, "center")]
        public decimal Price { get; set; }

        /// <summary>
        /// 原价
        /// </summary>
        [Display(Name = "原价")]
        [PrintDetail("原价", 100, true, "center")]
        public decimal OriginalPrice { get; set; }

        /// <summary>
        /// 商品订购数量
        /// </summary>
        [Display(Name = "数量")]
        [PrintDetail("数量", 100, true, "center")]
        public decimal Quantity { get; set; }

        /// <summary>
        /// 订单明细备注
        /// </summary>
        public string CusNote { get; set; }

        /// <summary>
        /// 完成数量
        /// </summary>
        public decimal FinishedQty { get; set; }

        /// <summary>
        /// 退货数量
        /// </summary>
        public decimal ReturnQty { get; set; }

        /// <summary>
        /// 拼团标识
        /// </summary>
        public string GroupBuyingDetId { get; set; } = string.Empty;

        /// <summary>
        /// 分享订单商品的用户Id
        /// </summary>
        public string ShareUserId { get; set; } = string.Empty;


        /// <summary>
        /// 修改時間
        /// </summary>
        public DateTime ModifyTime { get; set; }


        /// <summary>
        /// Id is the sync key, so two lines of the same order stay distinct even when they share
        /// OrderNo.
        /// </summary>
        public string GetKey()
        {
            return Id;
        }

        public string GetTenantId()
        {
            return TenantId;
        }

        /// <summary>
        /// Only ModifyTime is reported. Changes to quantities count as updates only if ModifyTime
        /// is set along with them.
        /// </summary>
        public DateTime GetUpdateTime()
        {
            return ModifyTime;
        }

        /// <summary>
        /// The version is a constant for the type.
        /// </summary>
        public string GetVersion()
        {
            return "1";
        }
    }

    /// <summary>
    /// There is no AttributeUsage declaration, so the attribute takes the defaults: any target, at
    /// most once per member, and inherited. Every use shown passes all four constructor arguments
    /// explicitly.
    /// </summary>
    public class PrintDetailAttribute : Attribute
    {
        /// <summary>
        /// When omitted, width defaults to 100, isOf to true and center to "center". For example,
        /// PrintDetail("商品名称", 130, true, "center") stores Width 130, overriding that default.
        /// </summary>
        public PrintDetailAttribute(string name, int width = 100, bool isOf = true, string center = "center")
        {
            this.Name = name;
            this.Width = width;
            this.IsOf = isOf;
            this.Center = center;
        }

        /// <summary>
        /// This caption repeats the Display Name on every property shown, so changing one without
        /// the other makes the UI and the print headers disagree.
        /// </summary>
        public string Name { get; set; }
        public int Width { get; set; }
        public bool IsOf { get; set; }
        /// <summary>
        /// Holds the fourth constructor argument, which is "center" in every use shown.
        /// </summary>
        public string Center { get; set; }
    }
}
