/*
 * Builds a URL query string from name/value pairs, escaping each value as it is added, and merges
 * it onto an existing URI's query. AddParameter fills the dictionary that ToString and AppendTo
 * both read.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class QueryBuilder
{
    private Dictionary<String, String> stuff = new Dictionary<string, string>();
    public QueryBuilder()
    {

    }

    public void AddParameter(String name, String value)
    {
        if (value != null)
        {
            value = Uri.EscapeDataString(value);
        }
        // Only the value is escaped; names go in as given, and adding the same name twice throws.
        stuff.Add(name, value);
    }
    public override String ToString()
    {
        var theResult = new StringBuilder();
        bool firstTime = true;
        foreach (var kvp in stuff)
        {
            if (firstTime)
            {
                firstTime = false;
                theResult.Append('?');
            }
            else
            {
                theResult.Append('&');
            }
            theResult.Append(kvp.Key);
            // A null value emits the bare name with no "=".
            if (kvp.Value != null)
            {
                theResult.AppendFormat("={0}", kvp.Value);
            }
        }
        return theResult.ToString();
    }


    internal Uri AppendTo(Uri URL)
    {
        var query = this.ToString();
        // Drops the leading '?' so it can be joined behind an existing query.
        if (query.Length > 1)
        {
            query = query.Substring(1);
        }

        var UB = new UriBuilder(URL);
        // UriBuilder's query text starts with '?'; e.g. "?a=1" plus x="b c" gives "?a=1&x=b%20c".
        if (UB.Query != null && UB.Query.Length > 1)
        {
            UB.Query = UB.Query.Substring(1) + "&" + query;
        }
        else
        {
            UB.Query = query;
        }
        return UB.Uri;
    }
}
