/*
 * Starts and controls a separate PrintTask process and passes print text to it through Win32
 * window messages. PrintCenter finds or starts that process and locates its window by class and
 * title. It kills any extra instances except the window's owner, then copies the text into
 * unmanaged memory and sends it synchronously. OpenPrintCenter kills instances owned by SYSTEM,
 * found through a WMI owner lookup, and starts a new hidden instance when none remain.
 * KillPrintTask ends every process of a given name, and failures in all three are logged rather
 * than thrown.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using Ixdenex.MiddleWare.Business.LogService;

namespace Ixdenex.MiddleWare.Service.BLL.Communication
{
    public class PrintHelper
    {
        /// <summary>
        /// Set by PrintCenter the first time it must start the process, then reused;
        /// OpenPrintCenter builds its own path instead of reading this one.
        /// </summary>
        private static string printExePath; // PrintTask.exe完整路径
        /// <summary>
        /// 构造函数
        /// </summary>
        static PrintHelper()
        {
            printExePath = "";
        }
        /// <summary>
        /// 发送消息到打印进程：仅供中央监控进程调用
        /// </summary>
        /// <param name="hWnd">要发送消息的窗口句柄</param>
        /// <param name="Msg">要发送的消息</param>
        /// <param name="wParam">发送的附加信息1</param>
        /// <param name="lParam">发送的附加信息2</param>
        /// <returns></returns>
        [DllImport("User32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam);

        /// <summary>  
        /// 查找窗口根据类名和窗口名  
        /// </summary>  
        /// <param name="lp1">指向一个指定了窗口类名的字符串。如果该参数为0，则能与所有类名匹配</param>  
        /// <param name="lp2">指向一个指定了窗口名(窗口标题)的字符串。如果该参数为NULL，则匹配所有的窗口名。</param>  
        /// <returns>返回窗口句柄</returns>  
        [DllImport("User32.dll")]
        public static extern IntPtr FindWindowA(string lp1, string lp2);

        /// <summary>  
        /// 获取进程编号  
        /// </summary>  
        /// <param name="hwnd"></param>  
        /// <param name="ID"></param>  
        /// <returns></returns>  
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowThreadProcessId(IntPtr hwnd, out int ID);

        /// <summary>
        /// 打印中心内容
        /// </summary>
        /// <param name="strVal"></param>
        public static void PrintCenter(string strVal)
        {
            // Receives the handle from FindWindowA in either branch below and is the target of the
            // message.
            IntPtr myWnd = new IntPtr();
            try
            {
                // Matches by process name without the .exe extension, on the local machine.
                Process[] theProcess = Process.GetProcessesByName("PrintTask");
                if (theProcess.Length == 0)
                {
                    if (printExePath == "")//Windows服务获取exe路径为空，使用程序集路径
                    {
                        // The entry assembly's CodeBase is a file URI, so stripping the prefix and
                        // taking its directory gives the host's folder, where PrintTask.exe is
                        // expected.
                        printExePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().GetName().CodeBase.Replace("file:///", "")) + "\\PrintTask.exe";
                    }
                    ProcessStartInfo info = new ProcessStartInfo(printExePath);
                    info.WindowStyle = ProcessWindowStyle.Hidden;
                    // Waiting until the new process is idle gives it time to create its window
                    // before FindWindowA searches for it.
                    Process.Start(info).WaitForInputIdle();
                    myWnd = FindWindowA("PrintTask", "打印进程"); //打印中心窗体ID
                }
                else
                {
                    myWnd = FindWindowA("PrintTask", "打印进程"); //打印中心窗体ID
                    // With several instances, the one owning the found window is kept and every
                    // other is killed; for example, with three processes where one owns the
                    // window, two are killed.
                    if (theProcess.Length > 1)
                    {//如果进程存在多个
                        int processId = 0;//进程编号
                        GetWindowThreadProcessId(myWnd, out processId);
                        var nextRpcs = from a in theProcess where a.Id != processId select a;
                        foreach (var item in nextRpcs)
                        {
                            item.Kill();    //杀死进程
                        }
                    }
                }

                COPYDATASTRUCT mydata;
                mydata.dwData = (IntPtr)0;
                byte[] msg = Encoding.Default.GetBytes(strVal);
                // One extra byte holds a terminating zero: for "AB" the encoding gives two bytes,
                // so cbData is 3, a 3-byte buffer is allocated, bytes 0 and 1 hold the text and
                // byte 2 holds zero.
                mydata.cbData = msg.Length + 1;
                mydata.lpData = Marshal.AllocHGlobal(msg.Length + 1);
                Marshal.Copy(msg, 0, mydata.lpData, msg.Length);
                // The pointer is widened to a 64-bit value, so this address sum holds in either
                // process bitness.
                Marshal.Copy(new byte[1] { 0 }, 0, new IntPtr(mydata.lpData.ToInt64() + msg.Length), 1);
                // 0x004A is the Win32 WM_COPYDATA message. SendMessage blocks until the receiver
                // has handled it, which is why the buffer is freed only on the next line.
                SendMessage(myWnd, 0x004A, 0x0008, ref mydata);
                Marshal.FreeHGlobal(mydata.lpData); //释放空间
            }
            catch (Exception ex)
            {
                // The path is included so a failed start shows which executable was tried.
                Logger.WriteFuncLog("打印中心", "PrintCenter", string.Format("打印失败{0}\\{1}", printExePath, ex));
            }
        }

        /// <summary>
        /// 打开打印中心
        /// </summary>
        public static void OpenPrintCenter()
        {
            try
            {
                Process[] theProcess = Process.GetProcessesByName("PrintTask");
                int killCount = 0;
                foreach (Process process in theProcess)
                {
                    // A failed owner lookup returns SYSTEM, so a process whose owner cannot be
                    // read is killed too.
                    if (GetProcessUserName(process.Id).ToUpper() == "SYSTEM")
                    {
                        process.Kill();
                        killCount++;
                    }
                }
                // A new instance starts only when every existing one was killed. With no instances
                // both counts are 0 and it starts; with two instances, one owned by a user, only
                // one is killed and nothing starts.
                if (killCount == theProcess.Count())
                {
                    ProcessStartInfo info = new ProcessStartInfo(Path.GetDirectoryName(Assembly.GetEntryAssembly().GetName().CodeBase.Replace("file:///", "")) + "\\PrintTask.exe");
                    info.WindowStyle = ProcessWindowStyle.Hidden;
                    Process.Start(info).WaitForInputIdle();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteFuncLog("打印中心", "OpenPrintCenter", string.Format("打印失败{0}", ex));
            }
        }
        /// <summary>
        /// Queries WMI for the Win32_Process row with this ID and calls its GetOwner method to read
        /// the User value. Any exception gives "SYSTEM", and if no row matches the result stays
        /// null.
        /// </summary>
        private static string GetProcessUserName(int pID)
        {
            string mID = null;//检索结果集查询字符串  
            try
            {
                //获取当前进程选定的WMI对象集合     
                System.Management.SelectQuery Sq = new System.Management.SelectQuery("select * from Win32_Process Where ProcessID=" + pID);
                //实例化一个对管理对象进行搜索和检索的对象。//通过管理对象搜索器，搜索指定的WMI对象集合。    
                System.Management.ManagementObjectSearcher mos = new System.Management.ManagementObjectSearcher(Sq);
                //检索管理对象的集合。   
                foreach (System.Management.ManagementObject mo in mos.Get())
                {
                    System.Management.ManagementBaseObject inPar = null;
                    System.Management.ManagementBaseObject outPar = null;
                    inPar = mo.GetMethodParameters("GetOwner");
                    outPar = mo.InvokeMethod("GetOwner", inPar, null);
                    //获取或设置Prpcess 的WMI对象名。  
                    mID = outPar["User"].ToString();
                    break; //因为pID是唯一的，所以只需查询一条记录，    
                }
            }
            catch
            {
                mID = "SYSTEM";
            }
            return mID;
        }

        /// <summary>
        /// 强制结束相关进程
        /// </summary>
        /// <param name="processesName"></param>
        public static void KillPrintTask(string processesName)
        {
            try
            {
                // Returns at once when nothing matches; otherwise each match is killed in turn,
                // and the first Kill that throws ends the loop and is logged.
                Process[] theProcess = Process.GetProcessesByName(processesName);
                if (theProcess.Length == 0)
                {
                    return;
                }
                for (int j = 0; j < theProcess.Length; j++)
                {
                    theProcess[j].Kill();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteFuncLog("打印中心", "KillPrintTask", string.Format("强制结束{0}进程失败{1}", processesName, ex));
            }
        }

        /// <summary>
        /// 打印数据结构
        /// </summary>
        public struct COPYDATASTRUCT
        {
            /// <summary>
            /// 附加信息1：长指针
            /// </summary>
            public IntPtr dwData;
            /// <summary>
            /// 附加信息2：字符串长度
            /// </summary>
            public int cbData;
            /// <summary>
            /// 附加信息3：字符串指针
            /// </summary>
            public IntPtr lpData;
        }
    }
}
