/*
 * Carries card and medicine request and reply bodies as DataContractSerializer contracts. Only
 * members marked DataMember go over the wire, each under its property name, so renaming a property
 * changes the wire name. A member missing from an incoming body keeps its default: null, false, 0
 * or DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

// The JSON requests and replies of ObmeNiaService's card and medicine calls (GetSaveCardInfo,
// GetSaveCardPayVoucher, SaveCardPay, GetMedicineItemPlu).
namespace Ixdenex.MiddleWare.Models
{
    [DataContract]
    public class W82SaveCardInfoQueryResponse
    {
        [DataMember] public bool State { get; set; }
        [DataMember] public string Message { get; set; }
        [DataMember] public string CardName { get; set; }
        [DataMember] public string CardNo { get; set; }
        [DataMember] public string Mobile { get; set; }
        [DataMember] public decimal ResidualAmount { get; set; }
        /// <summary>
        /// StartDate and EndDate are non-nullable, so a reply without them reads DateTime.MinValue.
        /// </summary>
        [DataMember] public DateTime StartDate { get; set; }
        [DataMember] public DateTime EndDate { get; set; }
    }

    [DataContract]
    public class GetSaveCardPayVoucherRequest
    {
        [DataMember] public string CardNo { get; set; }
        [DataMember] public string VoucherNo { get; set; }
        // The SOAP form (ObmeNiaService.GetSaveCardPayVoucher(Xml)) names the branch.
        [DataMember] public string BranchNo { get; set; }
    }

    [DataContract]
    public class SaveCardPayRequest
    {
        /// <summary>
        /// PayAmount and PayAmt are separate decimals. Nothing here copies one into the other, so
        /// each form must set the one it sends.
        /// </summary>
        [DataMember] public string CardNo { get; set; }
        [DataMember] public string OrderNo { get; set; }
        [DataMember] public decimal PayAmount { get; set; }
        [DataMember] public string StoreCode { get; set; }
        [DataMember] public string PosNo { get; set; }
        [DataMember] public string OperatorNo { get; set; }
        [DataMember] public string Remark { get; set; }
        // The SOAP form (ObmeNiaService.SaveCardPay(Xml)) carries the helper's own fields.
        [DataMember] public string AccountId { get; set; }
        [DataMember] public string CardId { get; set; }
        [DataMember] public string PayDate { get; set; }
        [DataMember] public string VoucherNo { get; set; }
        [DataMember] public string BranchNo { get; set; }
        [DataMember] public decimal PayAmt { get; set; }
        [DataMember] public decimal ResidualAmount { get; set; }
        [DataMember] public string Pwd { get; set; }
    }

    /// <summary>
    /// Timestamp is a string, so its format is whatever the sender writes; nothing here parses or
    /// checks it.
    /// </summary>
    [DataContract]
    public class MedicineItemPluReqesut
    {
        [DataMember] public string AppId { get; set; }
        [DataMember] public string Csign { get; set; }
        [DataMember] public string Timestamp { get; set; }
    }
}
