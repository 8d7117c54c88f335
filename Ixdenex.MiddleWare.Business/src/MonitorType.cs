/*
 * Lists three kinds of monitor target: process, URL or environment.
 */
namespace Ixdenex.MiddleWare.Business
{
    public enum MonitorType
    {
        Process,
        Url,
        Environment
    }
}
