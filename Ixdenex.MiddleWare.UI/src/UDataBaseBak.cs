using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI
{
    /// <summary>
    /// The settings form's database-backup page (FrmSvrSetting.uDataBaseBak1). Nothing of its
    /// content is part of this source and no code reads it, so it is an empty panel and the form
    /// does not place it.
    /// </summary>
    public class UDataBaseBak : UserControl
    {
    }
}
