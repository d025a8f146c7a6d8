using System;
using System.Data;
using System.Xml;

internal sealed partial class CatalogImporter
{
    /// <summary>Orders the contact nodes by their source id (the element the import loop reads the id from).</summary>
    private static int CompareNodes(XmlNode a, XmlNode b)
    {
        string idElement = StringResolver.ResolveString(-1860482795);
        return Convert.ToInt64(a[idElement].InnerText).CompareTo(Convert.ToInt64(b[idElement].InnerText));
    }

    /// <summary>The id of a row of the groups query (its first column).</summary>
    private static int GetRowId(DataRow row)
    {
        return Convert.ToInt32(row[0]);
    }
}
