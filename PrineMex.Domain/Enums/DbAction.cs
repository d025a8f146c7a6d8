namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum DbAction
    {
        Insert = 0,
        Update = 1,
        Add = 2,
        Remove = 3,
        Delete = 4,
        insert = Insert,
        delete = Delete
    }
}
