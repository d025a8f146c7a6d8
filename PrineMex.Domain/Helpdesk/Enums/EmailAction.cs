namespace PrineMex.Domain.Helpdesk.Enums
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum EmailAction
    {
        None = 0,
        MARK_DELETED = 1,
        DELETE = 2,
        Archive = 3,
        Delete = DELETE,
        DeleteMail = 4,
        MarkAsRead = 5,
        MoveToFolder = 6,
        ReadOnly = 7
    }
}
