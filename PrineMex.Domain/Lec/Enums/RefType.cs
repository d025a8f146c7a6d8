namespace PrineMex.Domain.Lec.Enums
{
    /// <summary>
    /// How a table takes part in foreign keys: it references others, is referenced, or both.
    /// </summary>
    [Flags]
    public enum RefType
    {
        None = 0,
        HasDependency = 1,
        UsedAsForeign = 2
    }
}
