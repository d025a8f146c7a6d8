namespace PrineMex.Domain.Privacy
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Asks the cloud for the notifications of this installation.
    /// </summary>
    [ComVisible(false)]
    public class GetNotificationsRequest
    {
        public Guid Installstate { get; set; }
    }
}
