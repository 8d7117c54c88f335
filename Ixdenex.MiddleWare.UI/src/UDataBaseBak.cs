using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI
{
    /// <summary>
    /// The settings form's database-backup page (FrmSvrSetting.uDataBaseBak1). The first commit
    /// holds nothing of its content and no code reads it, so it is an empty panel and the form
    /// does not place it.
    /// </summary>
    public class UDataBaseBak : UserControl
    {
    }
}
