namespace PrineMex.Domain.Privacy
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using PrineMex.Domain.Notifications;

    /// <summary>
    /// The cloud's notifications for this installation, or the error it gave.
    /// </summary>
    [ComVisible(false)]
    public class GetNotificationsResponse
    {
        public bool ResultOk { get; set; }

        public string ErrorMessage { get; set; }

        public List<CloudNotification> Notifications { get; set; }
    }
}
