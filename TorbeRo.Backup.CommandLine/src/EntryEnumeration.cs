/*
 * Lazily yields the cluster items returned by a ClusterCredentials built with three null
 * arguments. Nothing is created until enumeration starts, and the using block disposes the
 * credentials when the loop finishes or the caller stops enumerating early.
 */
using System.Collections.Generic;
using TorbeRo.Base.StreamImpl;

public static class EntryEnumeration
{
    public static IEnumerable<ClusterItem> EnumerateEntries( ICancelable cancelable, bool includeHidden )
    {
        using ( ClusterCredentials credentials = new ClusterCredentials( null, null, null ) )
        {
            foreach ( ClusterItem item in credentials.A( cancelable, includeHidden ) )
            {
                yield return item;
            }
        }
    }
}
