// The obfuscated string table (l) is not in the tree. Its texts are not restored: each id yields a
// placeholder built from the id, which is clearly not the text.
internal static class l
{
    internal static string bu(int id) => "[string " + id + "]";
}
