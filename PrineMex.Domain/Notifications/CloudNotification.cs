namespace PrineMex.Domain.Notifications
{
    /// <summary>
    /// A notification as the cloud sends it: shown when its prerequisite query returns 1 and its
    /// category is selected, to the users holding the required permissions.
    /// </summary>
    public class CloudNotification
    {
        public Guid Id { get; set; }
        public string Content { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public int Category { get; set; }
        public string PrerequisiteSql { get; set; }
        public List<int> RequiredPermissions { get; set; }
    }
}
