/*
 * A logging contract with levels from Verbose through Fatal, where the Error and Fatal overloads
 * can also carry an exception.
 */
using System;

namespace Ixdenex.Abstracts.Logging
{
    public interface ILoggerInstance
    {
        void Information(string log);
        void Error(string errMsg);
        void Error(string errMsg, Exception ex);
        void Debug(string msg);
        void Verbose(string msg);
        void Fatal(string errMsg);
        void Fatal(string errMsg, Exception ex);
    }
}
