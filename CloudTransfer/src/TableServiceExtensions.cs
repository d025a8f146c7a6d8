/// <summary>
/// Turns Azure table service Begin/End calls into awaitable results and bounds them with a timeout.
/// Each public method wraps a Begin/End delegate pair in an AsyncPair and passes it to WithTimeout
/// with Timeouts.TableOperation. WithTimeout races the operation against a delay operation inside a
/// CompositeAsyncOperation. The delay's steps wait and then throw a StorageException, so if the
/// delay finishes first, the composite ends with that member's outcome and the real operation is
/// completed.
/// </summary>
internal static class TableServiceExtensions {
    [System.Diagnostics.DebuggerNonUserCode]
    public static AwaitableResult<System.Collections.Generic.IEnumerable<T>> ExecuteAsync<T>(this System.Data.Services.Client.DataServiceQuery<T> query) {
        AsyncPair<System.Collections.Generic.IEnumerable<T>> pair = new AsyncPair<System.Collections.Generic.IEnumerable<T>>(new System.Func<System.AsyncCallback, object, System.IAsyncResult>(query.BeginExecute), new System.Func<System.IAsyncResult, System.Collections.Generic.IEnumerable<T>>(query.EndExecute));
        // The timeout always has a value here, so the query is always wrapped in a composite.
        return WithTimeout<System.Collections.Generic.IEnumerable<T>>(new System.Nullable<System.TimeSpan>(Timeouts.TableOperation), pair);
    }
    [System.Diagnostics.DebuggerNonUserCode]
    public static AwaitableResult<System.Data.Services.Client.DataServiceResponse> SaveChangesAsync(this Microsoft.WindowsAzure.StorageClient.TableServiceContext context) {
        return SaveChangesAsyncWithOptions(context, System.Data.Services.Client.SaveChangesOptions.None);
    }
    [System.Diagnostics.DebuggerNonUserCode]
    public static AwaitableResult<System.Data.Services.Client.DataServiceResponse> SaveChangesAsyncWithOptions(this Microsoft.WindowsAzure.StorageClient.TableServiceContext context, System.Data.Services.Client.SaveChangesOptions options) {
        // BeginSaveChanges takes the options as an extra argument, so a closure object captures
        // the context and options to fit the Func<AsyncCallback, object, IAsyncResult> shape that
        // AsyncPair expects.
        TableServiceExtensions.SaveChangesClosure closure = new TableServiceExtensions.SaveChangesClosure();
        closure.Context = context;
        closure.Options = options;
        AsyncPair<System.Data.Services.Client.DataServiceResponse> pair = new AsyncPair<System.Data.Services.Client.DataServiceResponse>(new System.Func<System.AsyncCallback, object, System.IAsyncResult>(closure.BeginSave), new System.Func<System.IAsyncResult, System.Data.Services.Client.DataServiceResponse>(closure.EndSave));
        return WithTimeout<System.Data.Services.Client.DataServiceResponse>(new System.Nullable<System.TimeSpan>(Timeouts.TableOperation), pair);
    }
    internal static AwaitableResult<T> WithTimeout<T>(System.Nullable<System.TimeSpan> timeout, AwaitableResult<T> operation) {
        System.Func<System.Action<T>, System.Collections.Generic.IEnumerable<ExecutionStep>> stepFactory = null;
        {
            System.Nullable<System.TimeSpan> capturedTimeout = timeout;
            // A null timeout returns the operation unchanged; a value builds a two-member race.
            if (capturedTimeout.HasValue) {
                if (stepFactory == null) {
                    stepFactory = new System.Func<System.Action<T>, System.Collections.Generic.IEnumerable<ExecutionStep>>((System.Action<T> complete) => {
                        return CreateTimeoutSteps<T>(capturedTimeout.Value, complete);
                    } );
                }
                AwaitableResult<T> timeoutOperation = new DelayedOperation<T>(stepFactory);
                AwaitableResult<T>[] operations = new AwaitableResult<T>[2];
                // The timeout member goes first, so ExecuteCore starts it before the real
                // operation.
                operations[0] = timeoutOperation;
                operations[1] = operation;
                return new CompositeAsyncOperation<T>(operations);
            }
        }
        return operation;
    }
    private static System.Collections.Generic.IEnumerable<ExecutionStep> CreateTimeoutSteps<T>(System.TimeSpan delay, System.Action<T> complete) {
        // The using block disposes the awaiter once the delay step resumes, before the timeout
        // exception is built.
        using (DelayAwaiter delayTask = new DelayAwaiter(delay)) {
            // Yielding hands the delay to the step runner; execution continues here only after the
            // delay has ended.
            yield return delayTask;
            delayTask.GetResult();
        }
        // The message and help link come from StringLookup; the error has no extended information
        // and no inner exception because it arises locally from the delay, not from a server
        // reply.
        StorageException storageFailure = new StorageException(Microsoft.WindowsAzure.StorageClient.StorageErrorCode.None, StringLookup.GetString(-588365866), System.Net.HttpStatusCode.Unused, (Microsoft.WindowsAzure.StorageClient.StorageExtendedErrorInformation)null, (System.Exception)null);
        storageFailure.HelpLink = StringLookup.GetString(-588369309);
        throw storageFailure;
    }
    private sealed class SaveChangesClosure {
        public Microsoft.WindowsAzure.StorageClient.TableServiceContext Context;
        public System.Data.Services.Client.SaveChangesOptions Options;
        public SaveChangesClosure() {
        }
        public System.IAsyncResult BeginSave(System.AsyncCallback callback, object state) {
            return Context.BeginSaveChanges(Options, callback, state);
        }
        public System.Data.Services.Client.DataServiceResponse EndSave(System.IAsyncResult asyncResult) {
            return Context.EndSaveChanges(asyncResult);
        }
    }
}
