using System.Drawing;

namespace Ixdenex.MiddleWare.UI.Properties
{
    /// <summary>
    /// The window's resources. The first commit holds no image files, so each image the forms load
    /// is a blank placeholder drawn in code.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Blank(int width, int height)
        {
            return new Bitmap(width, height);
        }

        /// <summary>Logo at the left of the title bar (blank placeholder).</summary>
        internal static Bitmap IxdenexSvr => Blank(25, 26);

        /// <summary>Help button of the title bar (blank placeholder).</summary>
        internal static Bitmap 帮_助 => Blank(27, 26);

        /// <summary>Maximise button of the title bar (blank placeholder).</summary>
        internal static Bitmap 最大化 => Blank(27, 26);

        /// <summary>Minimise button of the title bar (blank placeholder).</summary>
        internal static Bitmap 最小化 => Blank(27, 26);
    }
}
