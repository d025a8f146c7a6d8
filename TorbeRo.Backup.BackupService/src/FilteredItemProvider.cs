/*
 * Turns the archive context's entries into task steps, loading each one with no date.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class FilteredItemProvider : ResultPlanTask
{
    private readonly ArchiveContext _archiveContext;
    private readonly bool _ignoreListException;

    public FilteredItemProvider(ArchiveContext archiveContext, bool ignoreListException = false)
    {
        _archiveContext = archiveContext;
        _ignoreListException = ignoreListException;
    }

    public override IEnumerable<TaskStep> EnumerateItems()
    {
        // The flag chooses the error-ignoring listing. Because Select is deferred, each entry is
        // loaded only when the result is enumerated.
        return (_ignoreListException ? _archiveContext.GetEntriesIgnoringErrors(true, true) : _archiveContext.GetEntries(true, true))
            .Select(x => Loader.Load(x, default(DateTime?)));
    }
}
