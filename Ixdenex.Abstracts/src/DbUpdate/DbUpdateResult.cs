/*
 * Reports the outcome of a database update: a success flag and, on failure, the exception plus an
 * optional name of the step that failed.
 */
using System;

namespace Ixdenex.Abstracts.DbUpdate
{
    /// <summary>
    /// Being a struct, a default instance reads as failed, with no exception and no step name.
    /// </summary>
    public struct DbUpdateResult
    {
        public static DbUpdateResult CreateSucced()
        {
            return new DbUpdateResult
            {
                Succed = true
            };
        }
        public static DbUpdateResult CreateError(Exception exception, string errorStep = null)
        {
            return new DbUpdateResult
            {
                Succed = false,
                Exception=exception,
                ErrorStep=errorStep
            };
        }

        public bool Succed { get; set; }
        public string ErrorStep { get; set; }
        public Exception Exception { get; set; }
    }
}
