/*
 * Two receipt kinds; Online is zero, so any unset field reads as Online.
 */
using System.ComponentModel.DataAnnotations;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 电子凭证类型
    /// </summary>
    public enum ElectronicReceiptType
    {
        Online = 0,

        Offline = 1
    }
}
