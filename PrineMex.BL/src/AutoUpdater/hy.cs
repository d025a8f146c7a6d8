/// <summary>
/// Accessor of the obfuscated string table the auto-update job manager reads by id. The table is not in the repo,
/// so each id yields a placeholder built from the id, which is clearly not the text.
/// </summary>
internal static class hy
{
    internal static string bqi(int id) => StringLookup.Get(id);
}
