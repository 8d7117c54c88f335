/*
 * Request and response shapes for member cards, sharing, customer account sheets and payment
 * orders, tenant-scoped balance and approval requests, deliveries, integral or cash operations,
 * electronic receipts and stored-value results. Input rules are declared with DataAnnotations and
 * CommonPattern regexes, and paged queries extend ConditionParameterBase. Receipt classes compute
 * their difference amounts as read-only properties from the stored fields. Several tenant-scoped
 * requests each repeat ValidTenantKey, TenantKey and TenantId instead of sharing a base type.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Ixdenex.eShopCore.CommModels.Domain.Conditions;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 创建会员卡请求
    /// </summary>
    public class CreateVipCardRequest:IShare
    {
        /// <summary>
        /// 会员手机号码
        /// </summary>
        [Required, RegularExpression(CommonPattern.Phone)]
        public string MobileNo { get; set; } = string.Empty;

        /// <summary>
        /// 会员名称
        /// </summary>
        [Required, StringLength(30 / 3)]
        public string VipName { get; set; } = string.Empty;

        /// <summary>
        /// 性别（M 男  F 女 S 保密）
        /// </summary>
        [RegularExpression(CommonPattern.Sex)]
        public string? Sex { get; set; }

        /// <summary>
        /// 电子邮件
        /// </summary>
        [RegularExpression(CommonPattern.Email)]
        public string? Email { get; set; }

        /// <summary>
        /// 生日
        /// </summary>
        public DateTime? Birthday { get; set; }

        /// <summary>
        /// 证件号码
        /// </summary>
        [StringLength(20 / 3)]
        public string? VipIdNo { get; set; }

        /// <summary>
        /// 会员密码
        /// </summary>
        [StringLength(50 / 3), RegularExpression(CommonPattern.Password)]
        public string? Password { get; set; }

        /// <summary>
        /// 所属门店
        /// </summary>
        [StringLength(50 / 3)]
        public string? BranchNo { get; set; }

        /// <summary>
        /// 通讯地址
        /// </summary>
        [StringLength(100 / 3)]
        public string? Address { get; set; }

        /// <summary>
        /// 会员头像地址
        /// </summary>
        [StringLength(50 / 3)]
        public string? AvatarUrl { get; set; }

        /// <summary>
        /// 客户编号
        /// </summary>
        public string? CustomerCode { get; set; }

        /// <summary>
        /// 分享ID
        /// </summary>
        public string? ShareId { get; set; }
        /// <summary>
        /// 分享元数据
        /// </summary>
        public ShareMete? ShareMete { get; set; }
    }


    /// <summary>
    /// 分享元数据格式
    /// </summary>
    public class ShareMete
    {
        /// <summary>
        /// 分享者 会员ID
        /// </summary>
        public string UserIdA { get; set; } = string.Empty;

        /// <summary>
        /// 被分享者 会员ID
        /// </summary>
        public string UserIdB { get; set; } = string.Empty;

        /// <summary>
        /// 会员卡卡Id A
        /// </summary>
        public string VipCardIdA { get; set; } = string.Empty;

        /// <summary>
        /// 备注
        /// </summary>
        public string RemarkA { get; set; } = string.Empty;
    }



    /// <summary>
    /// Identifies the purchasing user only by the member's mobile number.
    /// </summary>
    public class CreatePurchaseUserRequest {

        /// <summary>
        /// 用户会员的手机号码
        /// </summary>
        public string MobileNo { get; set; } = string.Empty;
    }

    /// <summary>
    /// Tenant-scoped request carrying the tenant key pair, the tenant id, a customer number and
    /// comma-separated order numbers.
    /// </summary>
    public class CreateCPOrderRequest
    {
        public string ValidTenantKey { get; set; } = string.Empty;

        public string TenantKey { get; set; } = string.Empty;

        /// <summary>
        /// 租户
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        /// <summary>
        /// 客户编号
        /// </summary>
        public string CustNo { get; set; } = string.Empty;

        /// <summary>
        /// 订单编号（多个用逗号分隔）
        /// </summary>
        public string OrderNos { get; set; } = string.Empty;
    }

    /// <summary>
    /// Lower snake_case property names are kept as they stand; renaming them changes the member
    /// names any serializer or mapper sees.
    /// </summary>
    public class CustAccountSheetResponse
    {
        /// <summary>
        /// 客户
        /// </summary>
        public string cust_no { get; set; } = string.Empty;
        /// <summary>
        /// 单据编号（可以为订单单号或者是欠款冲减单）
        /// </summary>
        public string sheet_no { get; set; } = string.Empty;

        /// <summary>
        /// 欠款编号（账单编号）
        /// </summary>
        public string pay_sheet_no { get; set; } = string.Empty;

        /// <summary>
        /// 应收金额
        /// </summary>
        public decimal amount { get; set; }

        /// <summary>
        /// 单据时间
        /// </summary>
        public DateTime work_date { get; set; }
    }

    /// <summary>
    /// Paged query over customer account sheets, narrowed by sheet type.
    /// </summary>
    public class CustAccountSheetQueryRequest :ConditionParameterBase
    {
        /// <summary>
        /// When no value is supplied, this holds the enum's zero value.
        /// </summary>
        public CustAccountSheetType SheetType { get; set; }
    }

    /// <summary>
    /// A payment order header with its per-settlement detail rows.
    /// </summary>
    public class CustPayOrderResponse
    {
        /// <summary>
        /// SheetNo and Remark are not initialized, so they stay null until set.
        /// </summary>
        public string SheetNo { get; set; }

        public DateTime SettleDate { get; set; }

        public decimal SheetAmt { get; set; }

        public string Remark { get; set; }
        /// <summary>
        /// Starts as an empty list, so a header with no details serializes an empty collection
        /// rather than null.
        /// </summary>
        public List<CustPayOrderDetail> OrderDetails { get; set; } = new List<CustPayOrderDetail>();
    }

    /// <summary>
    /// One detail row of a payment order, giving the sheet, paid, already-paid and unpaid amounts
    /// together with the payable date.
    /// </summary>
    public class CustPayOrderDetail
    {
        public string SettleNo { get; set; }

        public int FlowId { get; set; }

        public decimal HasPayAmount { get; set; }

        public decimal SheetAmount { get; set; }

        public decimal PaidAmount { get; set; }

        public DateTime PayableDate { get; set; }

        public decimal NotPaidAmount { get; set; }

        /// <summary>
        /// Not initialized, so it is null until assigned.
        /// </summary>
        public string AccountType { get; set; }
    }

    /// <summary>
    /// Unlike QueryBalanceRequest, this carries only ValidTenantKey, without TenantKey or TenantId.
    /// </summary>
    public class QueryCustBalanceRequest
    {
        public string ValidTenantKey { get; set; } = string.Empty;

        public string CustomerCode { get; set; } = string.Empty;

        public string ShopNo { get; set; } = string.Empty;
    }

    /// <summary>
    /// Tenant-scoped balance query by customer code, shop and sheet number.
    /// </summary>
    public class QueryBalanceRequest
    {
        public string ValidTenantKey { get; set; } = string.Empty;

        public string TenantKey { get; set; } = string.Empty;

        /// <summary>
        /// 租户
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        public string CustomerCode { get; set; } = string.Empty;

        public string ShopNo { get; set; } = string.Empty;

        public string SheetNo { get; set; } = string.Empty;
    }



    /// <summary>
    /// Names the one sheet to approve by SheetNo within the tenant.
    /// </summary>
    public class ApproveOrderRequest
    {
        public string ValidTenantKey { get; set; } = string.Empty;

        public string TenantKey { get; set; } = string.Empty;

        /// <summary>
        /// 租户
        /// </summary>
        public string TenantId { get; set; } = string.Empty;
        public string SheetNo { get; set; } = string.Empty;
    }

    /// <summary>
    /// IsBatchOpt defaults to false, so a request that omits it is a single-operation completion.
    /// </summary>
    public class DeliveryCompletedRequest
    {
        public string OperatorId { get; set; } = string.Empty;

        public string TenantId { get; set; } = string.Empty;

        public decimal ReceivedAmount { get; set; }

        public bool IsBatchOpt { get; set; }
    }

    /// <summary>
    /// 创建物流请求
    /// </summary>
    public class DeliveryCreateRequest
    {
        /// <summary>
        /// OperatorId must be present and at most 20 characters.
        /// </summary>
        [Required]
        [StringLength(20)]
        public string? OperatorId { get; set; }

        /// <summary>
        /// null! only silences the nullable warning; the property holds null until a caller assigns
        /// an Order.
        /// </summary>
        public Order Order { get; set; } = null!;

        /// <summary>
        /// Nullable, so a delivery may be created without a known express company.
        /// </summary>
        public ExpressCompanyType? ExpressCompany { get; set; }

        /// <summary>
        /// ExpressNo must be present, at most 30 characters and match CommonPattern.Code.
        /// </summary>
        [Required]
        [StringLength(30)]
        [RegularExpression(CommonPattern.Code)]
        public string? ExpressNo { get; set; }

        public string? TransporterName { get; set; }

        public string? TransporterTelNo { get; set; }

        /// <summary>
        /// Plain decimal with no validation attribute; it defaults to 0 when omitted.
        /// </summary>
        public decimal ExpectAmount { get; set; }
    }

    /// <summary>
    /// The direction enum chooses which way the operation runs; GiveIntergrale and GiveCash hold
    /// the integral and cash amounts.
    /// </summary>
    public class DoIntegralOrCashDirectionRequest
    {
        public string ShopNo { get; set; } = string.Empty;
        public string CardNo { get; set; } = string.Empty;
        public IntegralOrCashDirection IntegralOrCashDirection { get; set; }

        public decimal GiveIntergrale { get; set; }

        public decimal GiveCash { get; set; }
    }


    /// <summary>
    /// Paged receipt query; Type selects the query direction, and a null OrderNo or BranchNo leaves
    /// that filter unset.
    /// </summary>
    public class ElectronicReceiptRequest : ConditionParameterBase
    {
        /// <summary>
        /// 查询方向
        /// </summary>
        public ElectronicReceiptType Type { get; set; }

        /// <summary>
        /// 单据号
        /// </summary>
        public string? OrderNo { get; set; }

        /// <summary>
        /// 门店
        /// </summary>
        public string? BranchNo { get; set; }
    }

    /// <summary>
    /// One summary row of an electronic receipt list.
    /// </summary>
    public class ElectronicReceiptRespones
    {
        public string OrderNo { get; set; } = string.Empty;
        public string BranchNo { get; set; } = string.Empty;
        public string BranchName { get; set; } = string.Empty;
        public decimal Amount { get; set; }
        public DateTime TradeTime { get; set; }
        public string Saleway { get; set; } = string.Empty;
    }

    /// <summary>
    /// Identifies one receipt by type, order number and branch for the detail view.
    /// </summary>
    public class ElectronicReceiptDetailRequest
    {
        public ElectronicReceiptType Type { get; set; }
        public string OrderNo { get; set; } = string.Empty;
        public string BranchNo { get; set; } = string.Empty;
    }


    /// <summary>
    /// A full electronic receipt with products and payments, plus two amounts computed on read.
    /// </summary>
    public class ElectronicReceiptDetailRespones
    {
        public string OrderNo { get; set; } = string.Empty;
        public string BranchNo { get; set; } = string.Empty;
        public string BranchName { get; set; } = string.Empty;
        public DateTime TradeTime { get; set; }
        public string Saleway { get; set; } = string.Empty;
        public string SaleMan { get; set; } = string.Empty;
        /// <summary>
        /// First two characters of OrderNo, for example "01" from "01123"; Substring throws
        /// ArgumentOutOfRangeException when OrderNo has fewer than two characters, including the
        /// empty default.
        /// </summary>
        public string? MachineNo => OrderNo.Substring(0, 2);

        public List<ElectronicReceiptProductInfo> Products { get; set; } = new List<ElectronicReceiptProductInfo>();
        public decimal Amount { get; set; }
        public decimal OrgAmount { get; set; }
        /// <summary>
        /// Uses the magnitude of Amount, so a negative total subtracts the same way as a positive
        /// one: OrgAmount 100 with Amount 95 or -95 both give 5.
        /// </summary>
        public decimal VerbAmount => OrgAmount - (Amount < 0 ? -Amount : Amount);

        /// <summary>
        /// Starts empty so a receipt without payments still has a list to iterate.
        /// </summary>
        public List<ElectronicReceiptPaymentInfo> Payments { get; set; } = new List<ElectronicReceiptPaymentInfo>();


        public string? CustomerAddress { get; set; }
        public string? Phone { get; set; }
        public string? Remark { get; set; }
    }

    /// <summary>
    /// One receipt line; SourceAmount and VerbAmount are computed from the stored fields each time
    /// they are read.
    /// </summary>
    public class ElectronicReceiptProductInfo
    {
        public string ItemNo { get; set; } = string.Empty;
        public string ItemName { get; set; } = string.Empty;
        public string ItemBarcode { get; set; } = string.Empty;
        public decimal Quantity { get; set; }
        public decimal Price { get; set; }
        public decimal SourcePrice { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// Quantity times SourcePrice, for example 2 × 10.50 = 21.00.
        /// </summary>
        public decimal SourceAmount => Quantity * SourcePrice;
        /// <summary>
        /// SourceAmount minus the stored Amount, for example 21.00 − 20.00 = 1.00; Amount is not
        /// made absolute here, unlike the receipt-level VerbAmount.
        /// </summary>
        public decimal VerbAmount => SourceAmount - Amount;
    }

    /// <summary>
    /// One payment method and the amount paid with it.
    /// </summary>
    public class ElectronicReceiptPaymentInfo
    {
        public string PayName { get; set; } = string.Empty;
        public decimal Amount { get; set; }
    }




    public class KeysRequest
    {
        /// <summary>
        /// Null when the caller sends no keys.
        /// </summary>
        public string[]? Keys { get; set; }
    }

    /// <summary>
    /// Adds an Enable flag to the inherited Keys, applying one on or off state to every key given.
    /// </summary>
    public class EnabledRequest : KeysRequest
    {
        public bool Enable { get; set; }
    }

    /// <summary>
    /// A key and an int value from ObjectKeyValue, plus Validate and Show flags that both start
    /// false.
    /// </summary>
    public class FrontRegisterField : ObjectKeyValue<int>
    {
        public bool Validate { get; set; } = false;
        public bool Show { get; set; } = false;
    }

    /// <summary>
    /// Paged share-record query; a null MobileNo leaves the filter unset.
    /// </summary>
    public class FrontShareRecordRequest : ConditionParameterBase
    {
        public string? MobileNo { get; set; }
    }
    
    /// <summary>
    /// CardId and MobileNo are not initialized, so they are null until set.
    /// </summary>
    public class FrontShareRecordResponse 
    {
        public string CardId { get; set; }
        public string MobileNo { get; set; }
        public decimal Stored { get; set; }
        public decimal Integral { get; set; }
        public int CouponQty { get; set; }
        public DateTime CreateTime { get; set; }
    }

    /// <summary>
    /// Totals over share records: invitation count, stored value, given integral and issued coupon
    /// count.
    /// </summary>
    public class FrontShareRecordTotalResponse 
    {
        /// <summary>
        /// 总邀请人数
        /// </summary>
        public int TotalInvitQty { get; set; }
        /// <summary>
        /// 实际储值总和
        /// </summary>
        public decimal TotalStored { get; set; }
        /// <summary>
        /// 赠送积分总和
        /// </summary>
        public decimal TotalIntegral { get; set; }
        /// <summary>
        /// 总优惠券发放数
        /// </summary>
        public int TotalCouponQty { get; set; }
    }


    /// <summary>
    /// CardNo is not initialized and stays null until set, while ShopNo defaults to an empty
    /// string.
    /// </summary>
    public class IntegralExchangeSavingRequest 
    {
        /// <summary>
        /// 储值卡号
        /// </summary>
        public string CardNo { get; set; }

        /// <summary>
        /// 当前门店
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;

        /// <summary>
        /// 兑换金额
        /// </summary>
        public decimal AddAmt { get; set; }

        /// <summary>
        /// 实际支付金额
        /// </summary>
        public decimal RealAmt { get; set; }

        /// <summary>
        /// 本次使用积分金额
        /// </summary>
        public decimal UseIntegralAmt { get; set; }

        /// <summary>
        /// 兑换次数
        /// </summary>
        public int IntegralExchangeCount { get; set; }
    }

    /// <summary>
    /// Totals of stored value and integral.
    /// </summary>
    public class StoredValueResult 
    {
        /// <summary>
        /// 总储值
        /// </summary>
        public decimal TotalAmount { get; set; }

        /// <summary>
        /// 总积分
        /// </summary>
        public decimal TotalIntegral { get; set; }
    }

    /// <summary>
    /// After a recharge, reports the shop, the wallet balance and the amount held on the card
    /// itself as two separate figures.
    /// </summary>
    public class RechargeableCardRechargeResult
    {
        /// <summary>
        /// 门店
        /// </summary>
        public string? ShopNo { get; set; }
        /// <summary>
        /// 钱包余额
        /// </summary>
        public decimal ResidualAmount { get; set; }

        /// <summary>
        /// 储值会员卡本身金额
        /// </summary>
        public decimal RechargeableCardAmount { get; set; }
    }
}
