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
    }
}
