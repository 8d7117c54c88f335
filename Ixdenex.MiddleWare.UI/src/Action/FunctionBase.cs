/*
 * Wraps one module function around a host control, a url and a title. By default, opening shows an
 * FrmOpenOption modal dialog built from those three values and reports success only when the
 * dialog returns OK. Closing and the authorization check both report false until a subclass
 * overrides them. The public action handle is never assigned here.
 */
using System;
using System.Windows.Forms;
using Ixdenex.MiddleWare.UI.Model;

namespace Ixdenex.MiddleWare.UI.Action
{
    /// <summary>
    /// 功能模块的基类.如果说UI界面的基类是Form，那么功能模块的基类就是FunctionBase,是UI界面的再次封装
    /// 封装的方法包括打开，关闭，功能状态判断等。bool类型的结果CheckFunctionState为判断是否授权，如果有
    /// 授权则返回True，否则就为false。
    /// OpenTab为当前功能所在的选项卡，url为功能的url.tilte为功能名称。
    /// CloseFunction是关闭功能前的方法，如果返回true则能关闭，否则就是false。
    /// OpenFunction是功能打开的方法.
    /// </summary>
    public class FunctionBase : IFunction
    {
        /// <summary>
        /// Backing field for OpenTab, which only the constructor sets because the setter is
        /// private.
        /// </summary>
        private Control mc;
        private string Url;
        private string Title;
        /// <summary>
        /// 功能对象
        /// </summary>
        public ActionBase AcationHandle;
        /// <summary>
        /// 构造方法.公共的方法用子类重载
        /// </summary>
        /// <param name="openTab">当前功能对象所在的表格控件</param>
        /// <param name="url">Url</param>
        /// <param name="tilte">功能名称</param>
        public FunctionBase(Control openTab, string url, string tilte)
        {
            OpenTab = openTab;
            Url = url;
            Title = tilte;
        }

        /// <summary>
        /// 关闭功能.3个可重载的方法
        /// </summary>
        /// <param name="msg">如果关闭的时候出错，则返回消息</param>
        /// <returns>判断是否是否能关闭当前的模块功能</returns>
        public virtual bool CloseFunction(ref string msg)
        {
            // The default refuses to close and leaves msg unchanged.
            return false;
        }

        /// <summary>
        /// 功能选项卡对象
        /// </summary>
        public Control OpenTab
        {
            get
            {
                return mc;
            }

            private set
            {
                mc = value;
            }
        }

        /// <summary>
        /// 打开功能.可重载的方法
        /// </summary>
        /// <param name="msg">如果打开模块功能的时候出错，则返回消息</param>
        /// <returns>判断是否能打开当前的模块</returns>
        public virtual bool OpenFunction(ref string msg)
        {
            // Blocks until the dialog closes. Any result other than OK, such as Cancel, returns
            // false without setting msg.
            if (new FrmOpenOption(OpenTab, Url, Title).ShowDialog() == DialogResult.OK)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检查模块授权
        /// </summary>
        /// <returns>模块功能的授权状态</returns>
        public virtual bool CheckFunctionState()
        {
            // The default treats the module as not authorized.
            return false;
        }
    }
}
