/*
 * Item availability states; Invalid and Nostock take the implicit values 1 and 2.
 */
namespace Ixdenex.eShopCore.CommModels.Enums
{
    public enum ItemState
    {
        Normal = 0, 
        Invalid,
        Nostock
    }
}
