/*
 * Thin pass-throughs to Task.Run, Task.Delay and Task.FromResult, plus a way to build a task that
 * has already faulted.
 */
using System;
using System.Threading.Tasks;

namespace Ixdenex.Abstracts
{
    /// <summary>
    /// Task辅助方法：调用方统一经由此类启动、延时任务或返回已完成的任务。
    /// </summary>
    public static class Tasks
    {
        public static Task Run(Action action)
        {
            return Task.Run(action);
        }

        public static Task<TResult> Run<TResult>(Func<TResult> function)
        {
            return Task.Run(function);
        }

        public static Task Run(Func<Task> function)
        {
            // Task.Run unwraps the returned task, so the result completes when the inner
            // asynchronous work finishes, not when it starts.
            return Task.Run(function);
        }

        public static Task<TResult> Run<TResult>(Func<Task<TResult>> function)
        {
            return Task.Run(function);
        }

        /// <summary>
        /// -1 waits forever, and other negative values throw ArgumentOutOfRangeException.
        /// </summary>
        public static Task Delay(int millisecondsDelay)
        {
            return Task.Delay(millisecondsDelay);
        }

        public static Task Delay(TimeSpan delay)
        {
            return Task.Delay(delay);
        }

        public static Task<TResult> FromResult<TResult>(TResult result)
        {
            return Task.FromResult(result);
        }

        public static Task FromException(Exception exception)
        {
            // The returned task is already faulted, so awaiting it rethrows exception. A null
            // exception makes SetException throw ArgumentNullException.
            var tcs = new TaskCompletionSource<object>();
            tcs.SetException(exception);
            return tcs.Task;
        }
    }
}
