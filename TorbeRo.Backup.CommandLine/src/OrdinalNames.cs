/// <summary>
/// Holds six ordinal label constants, and each string's value equals its field's name.
/// </summary>
public static class OrdinalNames
{
    public const string First = "First";
    public const string Second = "Second";
    public const string Third = "Third";
    public const string Fourth = "Fourth";
    public const string Penultimate = "Penultimate";
    public const string Last = "Last";
}
