using System.Collections.Generic;

namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// A sale flow as ZBLHelper uploads it to the ZBL platform: the first payment, the member's
    /// balance and points, the change given and the item lines.
    /// </summary>
    public class W82ZBLPayFlow : W82ZBLPayBase
    {
        public decimal residualAmt { get; set; }
        public decimal vipTotalIntegral { get; set; }
        public int miniProgramPay { get; set; }
        public W82ZBLPayBase giveChange { get; set; }
        public List<W82ZBLSaleFlow> details { get; set; }
    }
}
