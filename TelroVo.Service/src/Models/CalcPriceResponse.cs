/*
 * Returns the result of a price calculation as three lists of Item lines, split into added, edited
 * and deleted lines.
 */
using System.Collections.Generic;

namespace TelroVo.Service.Models
{
    /// <summary>
    /// 商品价格计算响应体
    /// 套筒计算-由前端承担、服务端计算-由后端承担、服务端计算-由前端承担
    /// </summary>
    public class CalcPriceResponse
    {
        public List<Item> AddItems { get; set; }
        public List<Item> EditItems { get; set; }
        public List<Item> DelItems { get; set; }
    }
}
