/*
 * Outcome of a JSON invocation. The string constructor sets Succed and stores the result; the
 * exception constructor clears Succed and keeps the error. The unused field stays null.
 */
using System;

namespace GalriDex
{
    public struct InvokeJsonResponse
    {
        public InvokeJsonResponse(string result)
        {
            Succed = true;
            Result = result;
            Exception = null;
        }

        public InvokeJsonResponse(Exception ex)
        {
            Succed = false;
            Result = null;
            Exception = ex;
        }

        public bool Succed { get; private set; }
        public string Result { get; private set; }

        public Exception Exception { get; private set; }
    }
}
