/// <summary>
/// Runs several awaitable operations side by side and finishes with whichever one reports back
/// first. ExecuteCore starts each member with a callback that routes to OnOperationFinished. The
/// first finisher is picked by a compare-and-swap on finished, and the code then completes every
/// other member and copies the winner's failure or result onto this composite. CompleteCore uses
/// the same flag, so an outside completion and a member finishing cannot both go ahead.
/// </summary>
internal sealed class CompositeAsyncOperation<T> : AwaitableResult<T> {
    private int finished;
    private AwaitableResult<T>[] operations;
    [System.Diagnostics.DebuggerNonUserCode]
    public CompositeAsyncOperation(params AwaitableResult<T>[] operations) {
        this.operations = operations;
    }
    [System.Diagnostics.DebuggerNonUserCode]
    protected override void ExecuteCore() {
        foreach (AwaitableResult<T> current in operations) {
            // Each member gets its own callback object, so that when the callback fires it can
            // tell OnOperationFinished which operation finished.
            CompositeAsyncOperation<T>.OperationCallback callback = new CompositeAsyncOperation<T>.OperationCallback();
            callback.owner = this;
            if (HasStarted()) {
                return;
            }
            callback.operation = current;
            callback.operation.ExecuteWithCallback(new System.Action(callback.Invoke));
        }
    }
    [System.Diagnostics.DebuggerNonUserCode]
    protected override void CompleteCore() {
        if (HasStarted()) {
            return;
        }
        // The 0-to-1 swap lets only the first of CompleteCore or OnOperationFinished continue; any
        // later caller reads 1 and returns.
        int previous = System.Threading.Interlocked.CompareExchange(ref finished, 1, 0);
        if (previous == 1) {
            return;
        }
        foreach (AwaitableResult<T> current in operations) {
            current.Complete();
        }
    }
    [System.Diagnostics.DebuggerNonUserCode]
    private void OnOperationFinished(AwaitableResult<T> operation) {
        CompositeAsyncOperation<T>.OperationResultGetter getter;
        System.Func<T> resultFunc = null;
        getter = new CompositeAsyncOperation<T>.OperationResultGetter();
        getter.operation = operation;
        if (HasStarted()) {
            return;
        }
        int previous = System.Threading.Interlocked.CompareExchange(ref finished, 1, 0);
        if (previous == 1) {
            return;
        }
        // Only the losers are completed here; the winner is skipped by reference comparison
        // because it has already finished.
        foreach (AwaitableResult<T> other in operations) {
            if (!object.ReferenceEquals((object)other, (object)getter.operation)) {
                other.Complete();
            }
        }
        // A failure on the winner takes precedence; otherwise its result is read through the
        // getter delegate passed to ExecuteFunc.
        if (getter.operation.GetFailure() != null) {
            SetFailure(getter.operation.GetFailure());
        } else {
            if (resultFunc == null) {
                resultFunc = new System.Func<T>(getter.GetResult);
            }
            ExecuteFunc(resultFunc);
        }
        SetCompleted(getter.operation.GetIsCompleted());
    }
    private sealed class OperationCallback {
        public AwaitableResult<T> operation;
        public CompositeAsyncOperation<T> owner;
        public OperationCallback() {
        }
        public void Invoke() {
            owner.OnOperationFinished(operation);
        }
    }
    private sealed class OperationResultGetter {
        public AwaitableResult<T> operation;
        public OperationResultGetter() {
        }
        public T GetResult() {
            return operation.GetResult();
        }
    }
}
