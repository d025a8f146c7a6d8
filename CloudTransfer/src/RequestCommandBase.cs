/*
 * Static helpers that a command calls at set points while handling one request carried by a
 * RequestContext<T>. They add custom headers to the outgoing request, create and register a new
 * RequestResult with its start time, stamp end times, wrap the result and request (plus akfh() in
 * one variant) in a ResponseHandler, and decide on a timeout or retry. The end-time, handler and
 * timeout helpers all read akeo().tgy(), which AddRequestResult fills with the new RequestResult.
 */
using System;
using Microsoft.WindowsAzure.Storage;

internal abstract class RequestCommandBase
{
    protected RequestCommandBase()
    {
    }

    protected static void ApplyRequestHeaders<T>(RequestContext<T> cmd)
    {
        // The extra header is added only when aamu() returns a non-empty string. The entries of
        // the aams() dictionary are then copied across key by key; a null or empty dictionary adds
        // nothing.
        if (!string.IsNullOrEmpty(cmd.akej().aamu()))
        {
            cmd.akff().Headers.Add(StringLookup.GetString(-588337992), cmd.akej().aamu());
        }

        if (cmd.akej().aams() != null && cmd.akej().aams().Count > 0)
        {
            foreach (string key1 in cmd.akej().aams().Keys)
            {
                cmd.akff().Headers.Add(key1, cmd.akej().aams()[key1]);
            }
        }
    }

    protected static void AddRequestResult<T>(RequestContext<T> data1)
    {
        // Replaces any earlier result object and clears akez, so a retry decision from a previous
        // pass does not carry over into this one.
        data1.akeo().tgz(new RequestResult());
        data1.akez(null);

        // The aank collection is locked during the add because it may be added to from more than
        // one thread.
        lock (data1.akej().aank())
        {
            data1.akej().aank().Add(data1.akeo().tgy());
        }

        data1.akeo().tgy().aobj(DateTime.Now);
    }

    protected static void SetEndTime<T>(RequestContext<T> cmd)
    {
        cmd.akeo().tgy().aobl(DateTime.Now);
        cmd.akej().aanj(DateTime.Now);
    }

    protected static void AttachResponseHandler<T>(RequestContext<T> cmd)
    {
        ResponseHandler comEvtArgs = new ResponseHandler(cmd.akeo().tgy());
        comEvtArgs.udg(cmd.akff());
        cmd.akej().aane(comEvtArgs);
    }

    protected static void AttachResponseHandlerWithContent<T>(RequestContext<T> cmd)
    {
        ResponseHandler comEvtArgs = new ResponseHandler(cmd.akeo().tgy());
        comEvtArgs.udg(cmd.akff());
        comEvtArgs.udi(cmd.akfh());
        cmd.akej().aanf(comEvtArgs);
    }

    protected static bool CheckPreconditions<T>(RequestContext<T> cmd, bool throwOnTimeout)
    {
        if (!cmd.akfc())
        {
            // Unless akfc() is already true, a timeout applies only when an expiry is set and the
            // request's start time is later than it. For example, an expiry of 10:00:05 and a
            // start of 10:00:06 give CompareTo 1 and fall through to the timeout path, while equal
            // times return false.
            DateTime? expiryTime = cmd.akel();
            if (!expiryTime.HasValue)
            {
                return false;
            }

            DateTime requestTime = cmd.akeo().tgy().aobi();
            if (requestTime.CompareTo(cmd.akel().Value) <= 0)
            {
                return false;
            }
        }

        cmd.akfd(true);
        RetryInfo timeoutInfo = RetryPolicies.aizv(cmd.akeo().tgy(), null);
        cmd.akez(timeoutInfo);
        if (throwOnTimeout)
        {
            throw cmd.akey();
        }

        return true;
    }

    protected static bool RetryIfRequired<T>(RequestContext<T> cmd)
    {
        if (cmd.rig())
        {
            cmd.akez(RetryPolicies.aizw(cmd.akeo().tgy(), null));
        }

        // rig() is evaluated a second time here for the return value, after any akez update.
        return cmd.rig();
    }
}
