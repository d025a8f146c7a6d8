/*
 * Parses a set of XML readers into one document and wraps it as a dependency node, optionally
 * layered over an existing node. Both public entry points funnel into TryReadInternal and differ
 * only in the base-node sequence they pass: an empty one, or a single existing node.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

internal static class ReaderMerger
{
    public static bool TryRead(IEnumerable<XmlReader> readers, out DependencyNode node, out IEnumerable<Diagnostic> diagnostics)
    {
        return TryReadInternal(readers, Enumerable.Empty<DependencyNode>(), out node, out diagnostics);
    }

    public static bool TryReadWithBase(IEnumerable<XmlReader> readers, DependencyNode existingNode, out DependencyNode node, out IEnumerable<Diagnostic> diagnostics)
    {
        return TryReadInternal(readers, new[] { existingNode }, out node, out diagnostics);
    }

    public static bool TryReadInternal(IEnumerable<XmlReader> readers, IEnumerable<DependencyNode> existingNodes, out DependencyNode node, out IEnumerable<Diagnostic> diagnostics)
    {
        Document2 document;

        if (XmlLoader.TryParseDataFromReaders(readers, out document, out diagnostics))
        {
            node = new EntryInfo(document, new ErrorCollector(), existingNodes);
            return true;
        }

        // On a failed parse the node is null, and only the loader's diagnostics describe what went
        // wrong.
        node = null;
        return false;
    }
}
