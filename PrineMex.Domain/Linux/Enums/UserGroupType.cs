namespace PrineMex.Domain.Linux.Enums
{
    /// <summary>
    /// A Linux group's kind as the scan's save stores it in LinuxGroup.Type (by name): Private when it is some
    /// user's primary group, else Public.
    /// </summary>
    public enum UserGroupType
    {
        Public = 0,
        Private = 1
    }
}
