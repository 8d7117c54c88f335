/*
 * Implicit values: Receive is 0 and NotReceive is 1.
 */
namespace Ixdenex.eShopCore.CommModels.Enums
{
    public enum ReceiveStatus
    {
        Receive,NotReceive
    }
}
