using System.Diagnostics;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI
{
    /// <summary>
    /// The short control reads and writes the window's screens call (MeituanConfig, UCreateShop):
    /// each sets or reads the one property its name gives. GetDescr answers a message by its number;
    /// those texts are not part of this source, so it gives the hidden-string marker.
    /// </summary>
    internal static class ControlExtensions
    {
        internal static void SetChecked(this CheckBox box, bool value) { box.Checked = value; }

        internal static bool IsChecked(this CheckBox box) { return box.Checked; }

        internal static string GetText(this Control control) { return control.Text; }

        internal static void SetText(this Control control, string text) { control.Text = text; }

        internal static void SetValue(this NumericUpDown box, decimal value) { box.Value = value; }

        internal static void SetSelectedIndex(this ComboBox combo, int index) { combo.SelectedIndex = index; }

        internal static int GetSelectedIndex(this ComboBox combo) { return combo.SelectedIndex; }

        /// <summary>
        /// Selects the item whose value (ValueMember) or shown text equals text; no match leaves the
        /// selection as it is.
        /// </summary>
        internal static void SetSelectedText(this ComboBox combo, string text)
        {
            for (int i = 0; i < combo.Items.Count; i++)
            {
                object item = combo.Items[i];
                object value = string.IsNullOrEmpty(combo.ValueMember) ? item : item.GetType().GetProperty(combo.ValueMember)?.GetValue(item, null);
                if (string.Equals(value?.ToString(), text) || combo.GetItemText(item) == text)
                {
                    combo.SelectedIndex = i;
                    return;
                }
            }
        }

        internal static void SetDataSource(this BindingSource source, object data) { source.DataSource = data; }

        internal static void OpenUrl(this string url) { Process.Start(url); }

        internal static void SetToClipboard(this string text) { Clipboard.SetText(text); }

        internal static string GetDescr(this int id)
        {
            return Ixdenex.MiddleWare.Service.HiddenText.Get(id);
        }
    }
}
