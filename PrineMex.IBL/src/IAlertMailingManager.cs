namespace PrineMex.IBL;

/// <summary>
/// Mailing entry points; report alerts and event alerts are sent by separate calls so each can run
/// on its own schedule.
/// </summary>
public interface IAlertMailingManager
{
    /// <summary>
    /// Send out the mails for the different Report alerts
    /// </summary>
    void ReportMailing();

    /// <summary>
    /// Send out the mails for the alerts based on an event
    /// </summary>
    void EventAlertMailing();
}
