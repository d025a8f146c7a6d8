using System.Diagnostics.CodeAnalysis;
using Ralvorix.FluentResults;
using Ralvorix.XenApi;

namespace PrineMex.SA.Citrix;

/// <summary>
/// Class CitrixSessionFactory.
/// </summary>
[ExcludeFromCodeCoverage(Justification = "Adapter over XenSession.ConnectAsync's host/port overload, which opens a real TLS connection; proven by the live before/after scan.")]
public class CitrixSessionFactory : ICitrixSessionFactory
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CitrixSessionFactory" /> class.
    /// </summary>
    public CitrixSessionFactory()
    {
    }

    /// <summary>
    /// A 24-hour limit per call lets very large pool queries finish instead of timing out.
    /// </summary>
    private static readonly TimeSpan CallTimeout = TimeSpan.FromHours(24);

    /// <summary>
    /// Connects the asynchronous.
    /// </summary>
    /// <param name="host">The host.</param>
    /// <param name="username">The username.</param>
    /// <param name="password">The password.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>Task.</returns>
    public Task<Result<XenSession>> ConnectAsync(
        string host,
        string username,
        string password,
        CancellationToken cancellationToken)
    {
        // The port is fixed at 443. Certificate validation stays on, so a server with an invalid
        // certificate makes the connection fail and nothing is accepted silently. The result is a
        // FluentResults Result returned as it is.
        return XenSession.ConnectAsync(
            host,
            443,
            username,
            password,
            allowInvalidCertificates: false,
            callTimeout: CallTimeout,
            cancellationToken);
    }
}
