/// <summary>
/// Named accessors of the obfuscated string table (the table is not in the repo). Each yields a
/// placeholder built from its name, which is clearly not the text.
/// </summary>
internal static class StringTable
{
    internal const string AvailableMemorySize = "[StringTable.AvailableMemorySize]";
    internal const string UnableGetAvailableMemory = "[StringTable.UnableGetAvailableMemory]";
    internal const string memory_back_to_normal = "[StringTable.memory_back_to_normal]";
    internal const string memory_is_critical = "[StringTable.memory_is_critical]";
    internal const string Bytes = "[StringTable.Bytes]";
    internal const string KB = "[StringTable.KB]";
    internal const string MB = "[StringTable.MB]";
    internal const string GB = "[StringTable.GB]";
    internal const string TB = "[StringTable.TB]";
    internal const string HKLM = "[StringTable.HKLM]";
    internal const string HKCU = "[StringTable.HKCU]";
    internal const string HKU = "[StringTable.HKU]";
    internal const string HKCR = "[StringTable.HKCR]";
    internal const string HKCC = "[StringTable.HKCC]";

    /// <summary>The string numbered id (the helpdesk's hidden texts and SQL): a placeholder.</summary>
    internal static string Get(int id) => "[string " + id + "]";

    internal static string bfa(int id) => Get(id);
}
