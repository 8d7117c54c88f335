/*
 * Plain data record for one log line, holding the timestamp, title and body that the Serialize
 * methods read.
 */
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Business.LogService
{
    class log
    {
        public System.DateTime date
        {
            get;
            set;
        }

        public string title
        {
            get;
            set;
        }

        public string content
        {
            get;
            set;
        }
    }
}
