/*
 * Wraps a COM condition provider and reads its data up front. The constructor reads the condition
 * type, and for comparison conditions it also reads the comparison name, info and text, so the
 * getters only return stored fields. GetSubConditions walks a COM enumerator one item at a time
 * and wraps each returned interface in a new wrapper, so a condition tree becomes a tree of
 * wrappers. GetFilter parses the comparison name on demand and keeps the result. Dispose or the
 * finalizer releases the COM reference and clears it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(false)]
public sealed class ConditionWrapper : IDisposable
{
    private string comparisonName;
    private CompiledFilter filter;
    private ComparisonInfo comparisonInfo;
    private IConditionProvider comObject;
    private string comparisonText;
    /// <summary>
    /// Holds the default CompiledFilter; GetFilter compares against it to tell whether a parse has
    /// happened yet.
    /// </summary>
    private CompiledFilter emptyFilter = default(CompiledFilter);
    private ConditionType conditionType = ConditionType.Comparison;

    internal ConditionWrapper(IConditionProvider provider)
    {
        if (provider == null)
        {
            throw new ArgumentNullException(StringLookup.GetString(-588415201));
        }
        SetComObject(provider);
        // The type is read first because only comparison conditions have a name, info and text to
        // fetch; for other types those fields stay at their defaults.
        ComStatus status = GetComObject().GetConditionType(out conditionType);
        if (!HResultHelper.Succeeded(status))
        {
            throw new ComException(status);
        }
        if (GetConditionType() == ConditionType.Comparison)
        {
            using (ComStringHolder holder = new ComStringHolder())
            {
                status = GetComObject().GetComparisonInfo(out comparisonName, out comparisonInfo, holder);
                if (!HResultHelper.Succeeded(status))
                {
                    throw new ComException(status);
                }
                // The text is copied into a string inside the using block, before the holder is
                // disposed.
                SetComparisonText(holder.GetValue().ToString());
            }
        }
    }

    internal IConditionProvider GetComObject()
    {
        return comObject;
    }
    internal void SetComObject(IConditionProvider value)
    {
        comObject = value;
    }

    public string GetComparisonName()
    {
        return comparisonName;
    }
    public CompiledFilter GetFilter()
    {
        // A parse that yields the default value leaves the cache looking unset, so the next call
        // parses again.
        if (filter == emptyFilter)
        {
            int result = FilterParser.Parse(GetComparisonName(), out filter);
            if (!HResultHelper.IsSuccess(result))
            {
                throw new ComException(result);
            }
        }
        return filter;
    }
    public string GetComparisonText()
    {
        return comparisonText;
    }
    internal void SetComparisonText(string value)
    {
        comparisonText = value;
    }
    public ComparisonInfo GetComparisonInfo()
    {
        return comparisonInfo;
    }
    public ConditionType GetConditionType()
    {
        return conditionType;
    }
    public IEnumerable<ConditionWrapper> GetSubConditions()
    {
        List<ConditionWrapper> list = new List<ConditionWrapper>();
        object ppEnum;
        IComEnumerator enumerator;
        IntPtr ptr;
        uint fetched;
        Guid iID = new Guid(StringLookup.GetString(-588414998));
        ComStatus status = GetComObject().GetSubConditions(ref iID, out ppEnum);
        if (!HResultHelper.Succeeded(status))
        {
            throw new ComException(status);
        }
        // A null enumerator gives an empty list.
        if (ppEnum != null)
        {
            enumerator = ppEnum as IComEnumerator;
            ptr = IntPtr.Zero;
            fetched = 0;
            // The loop only starts if the earlier call returned exactly zero, and any nonzero
            // status from Next ends it.
            while (status == 0)
            {
                // Asks for one item per call; fetched reports how many were actually returned.
                status = enumerator.Next(1, ref ptr, ref fetched);
                if ((status == 0) && (fetched == 1))
                {
                    // Each child goes through the full constructor, which reads its own type and
                    // comparison data and can throw a ComException partway through the list.
                    list.Add(new ConditionWrapper((IConditionProvider) Marshal.GetObjectForIUnknown(ptr)));
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Releases unmanaged resources and performs other cleanup operations before the
    /// <see cref="ConditionWrapper"/> is reclaimed by garbage collection.
    /// </summary>
    ~ConditionWrapper()
    {
        ReleaseComObject(false);
    }

    /// <summary>
    /// Releases all resources used by this <see cref="ConditionWrapper"/>.
    /// </summary>
    public void Dispose()
    {
        ReleaseComObject(true);
        // The reference is already released, so the finalizer is suppressed and the release does
        // not run a second time.
        GC.SuppressFinalize(this);
    }

    protected void ReleaseComObject(bool disposing)
    {
        // Clearing the field after release makes repeated calls from Dispose and the finalizer do
        // nothing.
        if (GetComObject() != null)
        {
            Marshal.ReleaseComObject(GetComObject());
            SetComObject(null);
        }
    }
}
