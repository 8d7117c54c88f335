/*
 * Defines an application exception for JSON errors, with the usual three constructors.
 */
using System;
using System.Web;

namespace TelroVo.Service.json {
    public class JSONException : System.ApplicationException
    {
        public JSONException() { }
        public JSONException(string message) : base(message)
        {
            // Only this constructor also echoes the message to standard output when the exception
            // is created.
            System.Console.WriteLine("JSONException=" + message);
        }
        public JSONException(string message,System.Exception inner) : base(message, inner) { }

    }
}
