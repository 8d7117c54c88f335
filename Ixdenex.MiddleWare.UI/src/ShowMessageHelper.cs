using System.Windows.Forms;
using System.Threading;


namespace Ixdenex.MiddleWare.UI
{
    /// <summary>
    /// 显示消息类
    /// </summary>
    public class ShowMessageHelper
    {       
        /// <summary>
        /// 显示消息窗口
        /// </summary>
        /// <param name="text">消息内容</param>
        public void Show(string text)
        {
            FrmShowMessage frm = new FrmShowMessage(text);
            frm.Show();
        }
        /// <summary>
        /// 显示信息窗口
        /// </summary>
        /// <param name="title">信息标题</param>
        /// <param name="text">信息内容</param>
        public void Show(string title,string text)
        {
            FrmShowMessage frm = new FrmShowMessage(title,text);
            frm.Show();
        }
        /// <summary>
        /// 显示信息窗口
        /// </summary>
        /// <param name="title">信息标题</param>
        /// <param name="text">信息内容</param>
        /// <param name="clostTime">关闭窗口时间</param>
        public void Show(string title,string text,int clostTime)
        {
            // Runs on a new thread so the caller is not blocked while the window waits to close.
            // The window belongs to this thread, which runs its message loop until a timer on it
            // closes the window.
            Thread thd = new Thread(delegate()
            {
                FrmShowMessage frm = new FrmShowMessage(title,text);
                // clostTime is in seconds. For example, 5 becomes 5000 ms. Zero or less closes the
                // window at once (a timer's interval is at least 1 ms). Values above about
                // 2,147,483 overflow the multiplication.
                using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = System.Math.Max(1, (clostTime)*1000) })
                {
                    timer.Tick += delegate { frm.Close(); };
                    timer.Start();
                    Application.Run(frm);
                }
            });            
            thd.Start();   
        }
         /// <summary>
        /// 显示提示窗口
        /// </summary>
        /// <param name="text">提示内容</param>
        public void ShowDialog(string text)
        {            
            FrmShowMessage frm = new FrmShowMessage(text);
            // Blocks the caller until the window is closed.
            frm.ShowDialog();        
        }        
        /// <summary>
        /// 显示信息窗口
        /// </summary>
        /// <param name="title">信息标题</param>
        /// <param name="text">信息内容</param>
        public void ShowDialog(string title, string text)
        {
            FrmShowMessage frm = new FrmShowMessage(title,text);
            frm.ShowDialog();
        }     
        /// <summary>
        /// 显示信息窗口
        /// </summary>
        /// <param name="title">信息标题</param>
        /// <param name="text">信息内容</param>
        /// <param name="clostTime">关闭窗口时间</param>
        public void ShowDialog(string title, string text,int clostTime)
        {
            // Despite the method name, this overload does not show a modal dialog. It behaves the
            // same as Show(title, text, clostTime), with a non-modal window on its own thread.
            Thread thd = new Thread(delegate()
            {
                FrmShowMessage frm = new FrmShowMessage(title,text);
                using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = System.Math.Max(1, (clostTime) * 1000) })
                {
                    timer.Tick += delegate { frm.Close(); };
                    timer.Start();
                    Application.Run(frm);
                }
            });
            thd.Start();    
        }
    }
}
