/*
 * Reduces a wrapped exception to its innermost cause, as the exception or as text. Extract and
 * ExtractMessage both descend AggregateException and InnerException chains to the leaf;
 * ExtractMessage also splits an aggregate of several exceptions into one message per line.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdenex.Abstracts
{
    public static class Extensions
    {
        public static Exception Extract(this Exception ex)
        {
            if (ex == null)
            {
                return null;
            }

            if (ex is AggregateException agException)
            {
                // Only the first inner exception is followed; any others in the aggregate are
                // ignored.
                return agException.InnerExceptions[0].Extract();
            }
            else if (ex.InnerException != null)
            {
                return ex.InnerException.Extract();
            }

            return ex;
        }

        public static string ExtractMessage(this Exception ex, bool detailErrorFlag)
        {
            if (ex is AggregateException agException)
            {
                if (agException.InnerExceptions.Count == 1)
                {
                    return agException.InnerExceptions[0].ExtractMessage(detailErrorFlag);
                }

                // Each inner exception is unwrapped separately and the results are joined with
                // newlines.
                return ExtractMessages(agException.InnerExceptions, detailErrorFlag);
            }
            else if (ex.InnerException != null)
            {
                return ex.InnerException.ExtractMessage(detailErrorFlag);
            }

            // The flag selects the full ToString text, stack trace included, over Message alone.
            return detailErrorFlag ? ex.ToString() : ex.Message ?? ex.ToString();
        }

        static string ExtractMessages(IEnumerable<Exception> exceptions, bool detailErrorFlag)
        {
            return String.Join(Environment.NewLine, exceptions.Select(ex => ExtractMessage(ex, detailErrorFlag)));
        }
    }
}
