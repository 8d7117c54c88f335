/*
 * Titled logging: info text, and errors given as text or an Exception.
 */
namespace Ixdenex.TOBPService.Client.Abstracts
{
    public interface ITOBPClientLogger
    {
        void Info(string title, string msg);
        void Error(string title, string msg);
        void Error(string title, System.Exception ex);
    }
}
