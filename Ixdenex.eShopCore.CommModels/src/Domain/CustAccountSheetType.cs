/*
 * Three account-sheet states; HasPaid and PaidRecord implicitly take 1 and 2.
 */
namespace Ixdenex.eShopCore.CommModels.Domain
{
    public enum CustAccountSheetType
    {
        UnPaid=0,

        HasPaid,

        PaidRecord// 这个选项前端不用
    }
}
