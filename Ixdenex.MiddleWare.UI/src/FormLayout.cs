/*
 * Builds the plain controls used by the hand-written layouts: buttons, checks, captions, number
 * boxes, a hidden warning and grid columns. NewRows puts caption and control pairs into a
 * two-column table, and NewTiles flows controls in the order given. The callers create or keep the
 * controls, hold references to them and wire their events; these helpers only set size, text and
 * placement.
 */
namespace Ixdenex.MiddleWare.UI
{
    /// <summary>
    /// The plainest layout for the forms whose designer code is not part of this source (the settings
    /// form, the cloud-pay form): captions beside their boxes in rows, function tiles in a flow.
    /// </summary>
    internal static class FormLayout
    {
        internal static System.Windows.Forms.NumericUpDown NewNumber(int maximum)
        {
            // The minimum stays at the default 0.
            return new System.Windows.Forms.NumericUpDown { Maximum = maximum, Width = 120 };
        }

        internal static System.Windows.Forms.Button NewButton(string name, string text)
        {
            return new System.Windows.Forms.Button { Name = name, Text = text, AutoSize = true };
        }

        internal static System.Windows.Forms.CheckBox NewCheck(string text)
        {
            return new System.Windows.Forms.CheckBox { Text = text, AutoSize = true };
        }

        internal static System.Windows.Forms.Label NewCaption(string text)
        {
            return new System.Windows.Forms.Label { Text = text, AutoSize = true, Anchor = System.Windows.Forms.AnchorStyles.Left };
        }

        internal static System.Windows.Forms.Label NewWarning()
        {
            // The warning is created hidden; the caller makes it visible when needed.
            return new System.Windows.Forms.Label { Text = "域名访问异常", ForeColor = System.Drawing.Color.Red, AutoSize = true, Visible = false };
        }

        internal static System.Windows.Forms.DataGridViewTextBoxColumn NewColumn(string property, string header)
        {
            // DataPropertyName ties the column to that property of each bound row item.
            return new System.Windows.Forms.DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = header };
        }

        /// <summary>Caption and control in two columns, a row a pair (a null caption leaves the cell empty).</summary>
        internal static System.Windows.Forms.TableLayoutPanel NewRows(params System.Windows.Forms.Control[] cells)
        {
            System.Windows.Forms.TableLayoutPanel rows = new System.Windows.Forms.TableLayoutPanel();
            rows.Dock = System.Windows.Forms.DockStyle.Fill;
            rows.AutoScroll = true;
            rows.ColumnCount = 2;
            // The caption column sizes itself to its widest caption, and the control column takes
            // all the remaining width.
            rows.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            rows.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // Cells are read in pairs, so the count must be even; an odd count makes cells[i + 1]
            // run past the end. Pair k lands in row k: for example, cells 4 and 5 form row 2.
            for (int i = 0; i < cells.Length; i += 2)
            {
                rows.Controls.Add(cells[i] ?? new System.Windows.Forms.Label { AutoSize = true }, 0, i / 2);
                // Text boxes and combo boxes get a common width of 260. This replaces any width
                // the caller set, such as the 200 given to the area lists.
                if (cells[i + 1] is System.Windows.Forms.TextBox || cells[i + 1] is System.Windows.Forms.ComboBox)
                    cells[i + 1].Width = 260;
                rows.Controls.Add(cells[i + 1], 1, i / 2);
            }
            return rows;
        }

        internal static System.Windows.Forms.FlowLayoutPanel NewTiles(params System.Windows.Forms.Control[] tiles)
        {
            System.Windows.Forms.FlowLayoutPanel panel = new System.Windows.Forms.FlowLayoutPanel();
            panel.Dock = System.Windows.Forms.DockStyle.Fill;
            panel.AutoScroll = true;
            panel.Controls.AddRange(tiles);
            return panel;
        }
    }
}
