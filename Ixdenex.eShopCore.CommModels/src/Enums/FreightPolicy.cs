/*
 * Byte-backed freight policy choices, with Normal as the zero default.
 */
namespace Ixdenex.eShopCore.CommModels.Enums
{
    using System.ComponentModel.DataAnnotations;

    public enum FreightPolicy : byte
    {
        Normal = 0,
        ForceByUnit = 1,
        ForceByOrder = 2,
    }
}
