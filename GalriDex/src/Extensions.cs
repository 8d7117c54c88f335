/*
 * Reduces exceptions to their innermost cause. Extract follows the first inner exception of an
 * AggregateException, or any InnerException chain, down to an exception that has none.
 * ExtractMessage walks the same way, except that an AggregateException with several inner
 * exceptions yields each one's message on its own line.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalriDex
{
    static class Extensions
    {
        static string ExtractMessages(IEnumerable<Exception> exceptions, bool detailErrorFlag)
        {
            return string.Join(Environment.NewLine, exceptions.Select(ex => ExtractMessage(ex, detailErrorFlag)));
        }

        /// <summary>
        /// Null in gives null out.
        /// </summary>
        public static Exception Extract(this Exception ex)
        {
            if (ex == null)
            {
                return null;
            }

            AggregateException aggregateEx = ex as AggregateException;

            if (aggregateEx != null)
            {
                //只返回第一个异常
                return Extract(aggregateEx.InnerExceptions[0]);
            }

            if (ex.InnerException != null)
            {
                return Extract(ex.InnerException);
            }

            return ex;
        }

        public static string ExtractMessage(this Exception ex, bool detailErrorFlag)
        {
            AggregateException aggregateEx = ex as AggregateException;

            if (aggregateEx != null)
            {
                if (aggregateEx.InnerExceptions.Count == 1)
                {
                    return ExtractMessage(aggregateEx.InnerExceptions[0], detailErrorFlag);

                }

                return ExtractMessages(aggregateEx.InnerExceptions, detailErrorFlag);

            }

            if (ex.InnerException != null)
            {
                return ExtractMessage(ex.InnerException, detailErrorFlag);
            }

            // With detailErrorFlag set, the full ToString is returned, including type and stack
            // trace; otherwise only the message is returned.
            return detailErrorFlag ? ex.ToString() : (ex.Message ?? ex.ToString());
        }
    }
}
