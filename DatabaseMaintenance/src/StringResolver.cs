// The tool's strings are stored encrypted and resolved by number; each one yields a
// placeholder that names its number (every SQL statement, XPath and caption that reads one is left without its text).
internal static class StringResolver
{
    public static string ResolveString(int id)
    {
        return "[string " + id + "]";
    }
}
