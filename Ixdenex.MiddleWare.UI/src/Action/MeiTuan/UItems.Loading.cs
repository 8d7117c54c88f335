using System;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.MeiTuan
{
    public partial class UItems : UserControl
    {
        /// <summary>
        /// Designer file wires handlers like UItems_Load; this partial must define them.
        /// </summary>
        public UItems()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows a failed load or upload to the user (the grids' and buttons' catch blocks).
        /// </summary>
        private void ShowErr(string message)
        {
            MessageBox.Show(message, "错误");
        }

        /// <summary>
        /// Reloads the three lists (platform dishes, repair list, dishes waiting for repair) from
        /// their first page.
        /// </summary>
        private void loadData()
        {
            LoadItems(1, true);
            LoadErrItems(1, true);
            LoadNoItems(1, true);
        }

        /// <summary>
        /// Empties the three lists after a full download replaced the platform dishes, so no stale
        /// row stays shown until the next query.
        /// </summary>
        private void ClearTabPages()
        {
            dg_items.Rows.Clear();
            dg_err_item.Rows.Clear();
            dg_no_item.Rows.Clear();
        }
    }
}
