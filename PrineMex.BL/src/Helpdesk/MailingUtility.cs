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
    /// <summary>The message of the exception a send gets when the server has dropped the connection (the mail library's text).</summary>
    public const string ConnectionIsClosedErrorMessage = "The server has closed the connection.";

    /// <summary>The note written on a ticket whose reply could not be sent after the retries.</summary>
    public const string ErrorExceeded4y3tries = "Sending the reply failed: the number of attempts (3) is exceeded.";

    /// <summary>The state column of the ticket and settings rows the failed-send handling compares.</summary>
    public const string StateParameterName = "State";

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
