/*
 * Byte-backed order event kinds: zero for processing, one for cancellation.
 */
namespace Ixdenex.eShopCore.CommModels.Enums
{
    using System.ComponentModel.DataAnnotations;

    public enum OrderEventType : byte
    {
        [Display(Name = "处理事件")]
        Process = 0,
        [Display(Name="取消事件")]
        Cancel = 1,
    }
}
