namespace PrineMex.Domain
{
    /// <summary>
    /// The prerequisite a cloud prerequisites reason is about (stored as int in CloudPrerequisitesReason).
    /// </summary>
    public enum CloudPrerequisite
    {
        InternetAccess = 1,
        MinimumRalvorixVersion = 2
    }
}
