using System;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.MeiTuan
{
    /// <summary>
    /// The upload job that UItems' 比对门店菜品 button runs through FrmNewBase.CreateThreadByBusiness,
    /// with only the members that caller uses. No request builder
    /// or middleware action in this source tells what the upload sends, so the job says that the
    /// operation has no handler, as UFuncationButton does.
    /// </summary>
    public class ProcessForm
    {
        public string branch_no;

        public void InitItemInfo(object sender, EventArgs e)
        {
            MessageBox.Show("未找到该功能的处理程序");
        }
    }
}
