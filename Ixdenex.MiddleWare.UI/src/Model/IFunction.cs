/*
 * Declares a state check plus open and close operations returning success, with messages passed
 * back by ref.
 */
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Model
{
    public interface IFunction
    {
        bool CheckFunctionState();
        bool OpenFunction(ref string msg);
        bool CloseFunction(ref string msg);
    }
}
