namespace PrineMex.BL.Helpdesk;


using PrineMex.Domain.Helpdesk;
using PrineMex.Logging;

using Rebex.Net;
using Rebex.Mime;
using Rebex.Mail;

/// <summary>
/// Utility class to get enums translated from the helpdesk config to rebex enums
/// </summary>
public class MailingUtility
{
    public MailingUtility()
    {
    }

    /// <summary>
    /// Maps the configured number to a Rebex mode: 0 none, 1 explicit (STARTTLS), 2 implicit TLS.
    /// Any other value silently means no TLS.
    /// </summary>
    public static SslMode GetSslMode(int sslMode)
    {
        switch (sslMode)
        {
            case 0:
                return SslMode.None;
            case 1:
                return SslMode.Explicit;
            case 2:
                return SslMode.Implicit;
            default:
                return SslMode.None;
        }
    }
}
