/// <summary>
/// Accessors of the obfuscated string table the code reads by id. The table is not in the repo, so
/// each id yields a placeholder built from the id, which is clearly not the text.
/// </summary>
internal static class StringLookup
{
    internal static string Get(int id)
    {
        return "[string " + id + "]";
    }

    internal static string GetString(int id)
    {
        return Get(id);
    }

    internal static string bfa(int id)
    {
        return Get(id);
    }
}
