using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>Fills a combo box of the shop screens from a list.</summary>
    internal static class ComboBoxExtensions
    {
        public static void BindComboboxItem<T>(this ComboBox combo, IEnumerable<T> items)
        {
            combo.DataSource = items == null ? new List<T>() : items.ToList();
        }

        public static void BindComboboxItem(this ComboBox combo, object items)
        {
            combo.DataSource = items;
        }
    }
}
