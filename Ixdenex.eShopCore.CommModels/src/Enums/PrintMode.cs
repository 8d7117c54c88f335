/*
 * Chooses between simple printing (0) and the advanced custom mode (1), each labelled by a Chinese
 * Description.
 */
using Ixdenex.eShopCore.CommModels.Enums;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixdenex.eShopCore.CommModels.Enums
{
    /// <summary>
    /// 打印方式
    /// </summary>
    public enum PrintMode {
        [Description("简单")]
        Simple =0,
        [Description("高级")]
        Custom =1
    }
}
