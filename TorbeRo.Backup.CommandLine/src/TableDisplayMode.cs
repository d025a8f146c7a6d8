/// <summary>
/// Three display levels; Quiet is value zero, so default(TableDisplayMode) is Quiet.
/// </summary>
public enum TableDisplayMode
{
    Quiet,
    Normal,
    Verbose
}
