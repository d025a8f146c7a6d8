/*
 * Holds one immutable set of outgoing mail settings. It covers the server, port and sender, the
 * authentication details, the SSL mode, the alert flags, the last-sent and last-tried times, the
 * error count, and the alert protocol with its client, tenant, secret and Graph endpoint values.
 * Every field is readonly and assigned once in the constructor, then exposed through getters only.
 * The SMTP password and the client secret are converted to SecureString on the way in, and the
 * plain string parameters are not kept in any field. The cache's IsValid compares PasswordKeyHash
 * against the scan configuration.
 */
using PrineMex.Domain.AlertMailing;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Strings;
using System;
using System.Security;

namespace PrineMex.BL.DatabaseCache
{
  public class TsysMailConfigCachedRow : ICachedData<int>
  {
    private readonly int id;
    private readonly string server;
    private readonly int port;
    private readonly string from;
    private readonly string fromDisplay;
    private readonly bool authenticate;
    private readonly string username;
    /// <summary>
    /// Password and ClientSecret return this same instance on every call. Callers share it, and a
    /// disposed SecureString throws ObjectDisposedException on later use.
    /// </summary>
    private readonly SecureString password;
    private readonly int? passwordKeyHash;
    private readonly int ssl;
    private readonly bool? mailNow;
    private readonly bool? sendAlertReports;
    private readonly bool? sendEventAlerts;
    private readonly DateTime? lastMailed;
    private readonly int error;
    private readonly DateTime? lastTried;
    private readonly AlertProtocol protocol;
    private readonly Guid clientId;
    private readonly Guid tenantId;
    private readonly SecureString clientSecret;
    private readonly int graphEndpoint;

    /// <summary>
    /// Several neighbouring parameters share a type: the strings, the bool? flags, the DateTime?
    /// values and the two Guids. A reordering at the call site would therefore still compile while
    /// putting values in the wrong fields.
    /// </summary>
    public TsysMailConfigCachedRow(
      int id, string server, int port, string from, string fromDisplay,
      bool authenticate, string username, string smtpPassword,
      int? passwordKeyHash, int ssl, bool? mailNow, bool? sendAlertReports,
      bool? sendEventAlerts, DateTime? lastMailed, int error, DateTime? lasttried,
      AlertProtocol protocol, Guid clientId, Guid tenantId,
      string clientSecret, int graphEndpoint) {
      this.id = id;
      this.server = server;
      this.port = port;
      this.from = from;
      this.authenticate = authenticate;
      this.username = username;
      this.password = MyStrings.StringToSecureString(smtpPassword);
      this.passwordKeyHash = passwordKeyHash;
      this.ssl = ssl;
      this.fromDisplay = fromDisplay;
      this.mailNow = mailNow;
      this.sendAlertReports = sendAlertReports;
      this.sendEventAlerts = sendEventAlerts;
      this.lastMailed = lastMailed;
      this.error = error;
      this.lastTried = lasttried;
      this.protocol = protocol;
      this.clientId = clientId;
      this.tenantId = tenantId;
      this.clientSecret = MyStrings.StringToSecureString(clientSecret);
      this.graphEndpoint = graphEndpoint;
    }

    public int Id { get { return this.id; } }
    public string Server { get { return this.server; } }
    public int Port { get { return this.port; } }
    public string From { get { return this.from; } }
    public string FromDisplay { get { return this.fromDisplay; } }
    public bool Authenticate { get { return this.authenticate; } }
    public string Username { get { return this.username; } }
    public SecureString Password { get { return this.password; } }
    public Nullable<int> PasswordKeyHash { get { return this.passwordKeyHash; } }
    public int Ssl { get { return this.ssl; } }
    public Nullable<bool> MailNow { get { return this.mailNow; } }
    public Nullable<bool> SendAlertReports { get { return this.sendAlertReports; } }
    public Nullable<bool> SendEventAlerts { get { return this.sendEventAlerts; } }
    public Nullable<DateTime> LastMailed { get { return this.lastMailed; } }
    public int Error { get { return this.error; } }
    public Nullable<DateTime> LastTried { get { return this.lastTried; } }
    public AlertProtocol Protocol { get { return this.protocol; } }
    public Guid ClientId { get { return this.clientId; } }
    public Guid TenantId { get { return this.tenantId; } }
    public SecureString ClientSecret { get { return this.clientSecret; } }
    public int GraphEndpoint { get { return this.graphEndpoint; } }
  }
}
