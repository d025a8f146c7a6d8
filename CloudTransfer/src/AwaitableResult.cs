/*
 * Holds the outcome of a one-shot operation: either a result or a captured exception. A started
 * flag, checked under a lock, makes any later call to Complete or SetCompleted return without
 * doing anything. Callers begin with ExecuteWithCallback, which stores the callback and runs the
 * subclass's ExecuteCore. The subclass then finishes by calling Complete, which runs RunCore, or
 * by calling SetCompleted; either path invokes the stored callback. WaitForResult turns this into
 * a blocking call, and GetResult reads the outcome only once completion has begun.
 */
using System;
using System.Threading;

internal abstract class AwaitableResult<T0> : ExecutionStep
{
    private bool isCompleted;
    private Exception failure;
    private Action callback;
    private T0 result;
    private bool started;
    protected AwaitableResult()
    {
    }
    
    public T0 GetResult()
    {
        // The test is on started, not finished: Complete sets the flag before RunCore runs, so a
        // call made from inside RunCore or from the callback passes this check.
        if (!this.HasStarted())
        {
            throw new InvalidOperationException(StringLookup.GetString(-588366272));
        }
        if (this.failure != null)
        {
            throw this.failure;
        }
        return this.result;
    }
    
    protected void SetResult(T0 value)
    {
        this.result = value;
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerStepThrough]
    public bool GetIsCompleted()
    {
        return this.isCompleted;
    }
    
    protected void SetIsCompleted(bool value)
    {
        this.isCompleted = value;
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerStepThrough]
    public Exception GetFailure()
    {
        return this.failure;
    }
    
    protected void SetFailure(Exception value)
    {
        this.failure = value;
    }
    
    protected bool HasStarted()
    {
        return this.started;
    }
    
    protected void SetStarted(bool value)
    {
        this.started = value;
    }
    
    public T0 WaitForResult()
    {
        using (ManualResetEvent signal = new ManualResetEvent(false))
        {
            // The callback only sets the event. WaitOne then blocks this thread until Complete or
            // SetCompleted invokes the callback, which also happens when ExecuteCore throws.
            this.ExecuteWithCallback(() => signal.Set());
            signal.WaitOne();
        }
        return this.GetResult();
    }
    
    public T0 RunToResult()
    {
        // For ImmediateResult no wait handle is made: ExecuteCore runs directly on this thread,
        // and GetResult throws InvalidOperationException unless that call has already marked the
        // operation as started.
        if (this is ImmediateResult<T0>)
        {
            this.ExecuteCore();
            return this.GetResult();
        }
        return this.WaitForResult();
    }
    
    [System.Diagnostics.DebuggerNonUserCode]
    public void ExecuteWithCallback(Action onCompleted)
    {
        // The callback is stored before ExecuteCore runs because ExecuteCore may finish
        // synchronously, and both completion paths read this field.
        this.callback = onCompleted;
        try
        {
            this.ExecuteCore();
        }
        catch (Exception ex)
        {
            // A throw from ExecuteCore is recorded as the failure and completes the operation, so
            // a caller waiting in WaitForResult is still released.
            this.failure = ex;
            this.SetCompleted(true);
        }
    }
    
    [System.Diagnostics.DebuggerNonUserCode]
    public void Complete()
    {
        // The started check and set share the lock with SetCompleted, so if the two race, only the
        // first goes on and the callback fires once.
        lock (this)
        {
            if (this.HasStarted())
            {
                return;
            }
            this.SetStarted(true);
            // Finishing through this path leaves isCompleted false; only SetCompleted records a
            // value for that flag.
            this.SetIsCompleted(false);
        }
        try
        {
            try
            {
                this.RunCore();
            }
            catch (Exception ex)
            {
                this.failure = ex;
            }
        }
        finally
        {
            // Exceptions from the callback are swallowed so they cannot replace the recorded
            // outcome or escape to the code that finished the operation.
            try
            {
                if (this.callback != null)
                {
                    this.callback();
                }
            }
            catch (Exception)
            {
            }
        }
    }
    
    [System.Diagnostics.DebuggerNonUserCode]
    protected void ExecuteFunc(Func<T0> func)
    {
        try
        {
            // Any exception except AccessViolationException is stored as the failure instead of
            // propagating, and the result then keeps its earlier value.
            this.SetResult(func());
        }
        catch (AccessViolationException)
        {
            throw;
        }
        catch (Exception ex)
        {
            this.failure = ex;
        }
    }
    
    [System.Diagnostics.DebuggerNonUserCode]
    protected void SetCompleted(bool value)
    {
        lock (this)
        {
            if (this.HasStarted())
            {
                return;
            }
            this.SetIsCompleted(value);
            this.SetStarted(true);
        }
        try
        {
            if (this.callback != null)
            {
                this.callback();
            }
        }
        catch (Exception)
        {
        }
    }

    protected abstract void ExecuteCore();

    protected abstract void RunCore();
}
