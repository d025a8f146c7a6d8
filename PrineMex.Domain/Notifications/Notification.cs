namespace PrineMex.Domain.Notifications
{
    /// <summary>
    /// A notification from the cloud, shown to the users it lists until it expires.
    /// </summary>
    public class Notification
    {
        public Guid Id { get; set; }
        public string Content { get; set; }
        public DateTime ExpirationDate { get; set; }
        public int NotificationCategoryId { get; set; }
        public List<NotificationUser> Users { get; set; } = new List<NotificationUser>();
    }

    public class NotificationUser
    {
        public int Id { get; set; }
        public Guid NotificationId { get; set; }
        public int UserId { get; set; }
        public bool IsRead { get; set; }
    }

    public class NotificationCategory
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsSelected { get; set; }
    }
}
