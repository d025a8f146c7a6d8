/*
 * Re-types a Task<TSource> as a Task<TResult> by attaching a continuation that copies the source's
 * outcome into a new TaskCompletionSource.
 */
using System;
using System.Threading.Tasks;

namespace Rebex
{
    internal static class TaskHelper
    {
        public static Task<TResult> Cast<TResult, TSource>(Task<TSource> task)
        {
            TaskHelper.CastState<TResult, TSource> state = new TaskHelper.CastState<TResult, TSource>();
            state.Source = task;
            state.Completion = new TaskCompletionSource<TResult>();
            Action<Task<TSource>> continuationAction = new Action<Task<TSource>>(state.OnCompleted);
            state.Source.ContinueWith(continuationAction);
            return state.Completion.Task;
        }

        private sealed class CastState<TResult, TSource>
        {
            public TaskCompletionSource<TResult> Completion;

            public Task<TSource> Source;

            public CastState()
            {
            }

            public void OnCompleted(Task<TSource> task)
            {
                switch (task.Status)
                {
                    case TaskStatus.Canceled:
                        this.Completion.SetCanceled();
                        return;
                    case TaskStatus.RanToCompletion:
                        // Boxing through object lets any TSource be cast to TResult at run time,
                        // so an incompatible pair fails here rather than at compile time.
                        this.Completion.SetResult((TResult)(object)this.Source.Result);
                        return;
                    case TaskStatus.Faulted:
                        // Unwraps the AggregateException and passes on only its first inner
                        // exception.
                        this.Completion.SetException(task.Exception.InnerException);
                        return;
                    // A continuation without options runs only after the source has finished, so
                    // one of the three states above is expected.
                    default:
                        throw new InvalidOperationException("Unexpected task status.");
                }
            }
        }
    }
}
