namespace GarraLia.Localization
{
    /// <summary>
    /// The user interface texts by key, for code and for bindings ({Binding [Key], Source=...}). Each
    /// key yields a placeholder "[Key]".
    /// </summary>
    public class LocalizedStrings
    {
        public static LocalizedStrings Instance { get; } = new LocalizedStrings();

        public string this[string key] => "[" + key + "]";
    }
}
