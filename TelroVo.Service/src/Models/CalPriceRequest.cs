/*
 * Request passed to BusinessService.Sale, holding the text fields ItemsJosn and AllItemsJosn,
 * member card, store and POS codes, pay type, operator and two boolean flags.
 */
namespace TelroVo.Service.Models
{
    public class CalPriceRequest
    {
        public string ItemsJosn { get; set; }
        public string AllItemsJosn { get; set; }
        public string MemberCardNo { get; set; }
        public string OrganizeId { get; set; }
        public string PosCode { get; set; }
        public PayTypeEnum PayType { get; set; }
        public bool IsSettleAccounts { get; set; }
        public bool IsCaculatePrice { get; set; }
        public string Operator { get; set; }
    }
}
