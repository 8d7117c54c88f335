/*
 * Option control kinds numbered from one, so an unset value of zero matches none of them.
 */
using System.ComponentModel.DataAnnotations;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 选项控件类型，当入参和出参的数据类型为选项时使用ModelStruct.ModelField.OptionControlType代替
    /// </summary>
    public enum OptionControlType
    {
        Text = 1,

        SingleDropdown = 2,

        MultiDropdown = 3,

        Redio = 4,

        Switch = 5,
    }
}
