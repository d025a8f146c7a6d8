/*
 * Combines a parent Document into a child Document, filling gaps from the parent and rejecting
 * real disagreements. MergeDocuments takes each property in turn and sends it to a typed Merge
 * overload. Every overload first calls Merging: if one side is missing, the other side wins. When
 * both sides are present, scalar values must match or a ResolutionException naming the property is
 * thrown, and collections are concatenated. The child object is mutated and returned.
 */
using System;
using System.Collections.Generic;

internal static class MergeHelpers
{
    internal static Document MergeDocuments(Document parent, Document child, MergeOptions options)
    {
        // In TextDates mode the parent's typed dates are written into its text fields first, so
        // the text comparison below sees their converted form.
        if (parent != null && options.SyncMode == SyncMode.TextDates)
        {
            if (parent.ModifiedDate.HasValue)
                parent.ModifiedDateText = XmlValueConverter.ToDateTimeOffsetString(parent.ModifiedDate.Value);

            if (parent.CreatedDate.HasValue)
                parent.CreatedDateText = XmlValueConverter.ToDateTimeOffsetString(parent.CreatedDate.Value);
        }

        Document merge;
        // If either document is null, the other one is returned unchanged, which is null when both
        // are null.
        if (Merging(parent, child, out merge))
            return merge;

        child.AuthorVersion = Merge(parent.AuthorVersion, child.AuthorVersion, StringLookup.GetString(-588462750));
        child.EditorVersion = Merge(parent.EditorVersion, child.EditorVersion, StringLookup.GetString(-588469053));
        child.OwnerVersion = Merge(parent.OwnerVersion, child.OwnerVersion, StringLookup.GetString(-588462738));

        // The mode picks which date representation is compared. The other representation is left
        // as the child had it.
        if (options.SyncMode == SyncMode.TextDates)
        {
            child.CreatedDateText = Merge(parent.CreatedDateText, child.CreatedDateText, StringLookup.GetString(-588462725));
            child.ModifiedDateText = Merge(parent.ModifiedDateText, child.ModifiedDateText, StringLookup.GetString(-588462771));
        }
        else
        {
            child.CreatedDate = Merge(parent.CreatedDate, child.CreatedDate, StringLookup.GetString(-588462815));
            child.ModifiedDate = Merge(parent.ModifiedDate, child.ModifiedDate, StringLookup.GetString(-588462799));
        }

        child.Attachments = Merge<Attachment>(parent.Attachments, child.Attachments);
        child.InlineAttachments = Merge<Attachment>(parent.InlineAttachments, child.InlineAttachments);
        child.Tags = Merge<Tag>(parent.Tags, child.Tags);
        child.Comments = Merge<Comment>(parent.Comments, child.Comments);
        // The merged result always carries the parent's Id.
        child.Id = parent.Id;

        return child;
    }

    /// <summary>
    /// The child sequence must actually be a List&lt;T&gt;. Parent items are appended to it in
    /// place after the child's own items, and duplicates are kept.
    /// </summary>
    private static IEnumerable<T> Merge<T>(IEnumerable<T> parent, IEnumerable<T> child)
    {
        IEnumerable<T> merge;
        if (Merging(parent, child, out merge))
            return merge;

        List<T> merged = (List<T>)child;
        foreach (T obj in parent)
            merged.Add(obj);

        return merged;
    }

    /// <summary>
    /// Two versions conflict if their impersonation methods differ or their alias names differ
    /// ordinally, so case counts. When they agree, the child instance is returned.
    /// </summary>
    private static Version2 Merge(Version2 parent, Version2 child, string propertyName)
    {
        Version2 merge;
        if (Merging(parent, child, out merge))
            return merge;

        if (parent.ImpersonationMethod != child.ImpersonationMethod)
            throw new ResolutionException(ErrorMessages2.MergeConflictType(propertyName, parent.ImpersonationMethod.ToString(), child.ImpersonationMethod.ToString()));

        if (string.CompareOrdinal(parent.AliasName, child.AliasName) != 0)
            throw new ResolutionException(ErrorMessages2.MergeConflictValue(propertyName, parent.AliasName, child.AliasName));

        return child;
    }

    private static string Merge(string parent, string child, string propertyName)
    {
        string merge;
        if (Merging(parent, child, out merge))
            return merge;

        if (string.CompareOrdinal(parent, child) != 0)
            throw new ResolutionException(ErrorMessages2.MergeConflictValue(propertyName, parent, child));

        return child;
    }

    /// <summary>
    /// Nullable DateTimeOffset equality compares instants, so 10:00+02:00 and 08:00+00:00 count as
    /// equal and the child's value is kept.
    /// </summary>
    private static DateTimeOffset? Merge(DateTimeOffset? parent, DateTimeOffset? child, string propertyName)
    {
        DateTimeOffset? merge;
        if (Merging(parent, child, out merge))
            return merge;

        if (parent != child)
            throw new ResolutionException(ErrorMessages2.MergeConflictValue(propertyName, parent.ToString(), child.ToString()));

        return child;
    }

    /// <summary>
    /// Returns true when it has settled the result: it picks whichever side is non-null, or null
    /// when both are null. It returns false only when both sides are present.
    /// </summary>
    private static bool Merging<T>(T parent, T child, out T merge) where T : class
    {
        if (parent == null)
        {
            merge = child;
            return true;
        }

        if (child == null)
        {
            merge = parent;
            return true;
        }

        merge = null;
        return false;
    }

    /// <summary>
    /// Same rule as the reference-type version, applied to nullable value types through HasValue.
    /// </summary>
    private static bool Merging<T>(T? parent, T? child, out T? merge) where T : struct
    {
        if (!parent.HasValue)
        {
            merge = child;
            return true;
        }

        if (!child.HasValue)
        {
            merge = parent;
            return true;
        }

        merge = null;
        return false;
    }
}
