/*
 * Loads the mail settings for this server by passing ThisServer as servername, and maps each row
 * into an immutable TsysMailConfigCachedRow. IsValid then rejects any row that requires
 * authentication but whose stored password was protected under a different key hash than the scan
 * config's CredentialEncryptionHash. Rows that do not authenticate pass regardless of the stored
 * hash.
 */
using PrineMex.Utilities.Caching;
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;

namespace PrineMex.BL.DatabaseCache
{
  public class TsysMailConfigCache
    : SimpleDataCache<int, TsysMailConfigCachedRow>
  {
    private readonly IScanConfig scanConfig;

    public TsysMailConfigCache(IScanConfig scanConfig) {
      this.scanConfig = scanConfig;
    }

    protected override DataTable LoadData(IDbConnection conn) {
      return DB.Instance.ExecuteDataset(
        conn,
        "sys_MailConfig_Get",
        DB.Instance.NewDBParameter("servername", scanConfig.ThisServer)
      );
    }

    /// <summary>
    /// The arguments are positional and must follow the TsysMailConfigCachedRow constructor's
    /// order. MailSsl is read as a byte and widened to the int ssl parameter.
    /// </summary>
    protected override TsysMailConfigCachedRow CreateData(DataRow data) {
      return new TsysMailConfigCachedRow(
        Utils.FixDbNullInt(data["ID"]), // ID
        Utils.FixDbNull<string>(data["MailServer"]), // MailServer
        Utils.FixDbNullInt(data["Port"]), // Port
        Utils.FixDbNull<string>(data["MailFrom"]), // MailFrom
        Utils.FixDbNull<string>(data["FromDisplayName"]), // FromDisplay
        Utils.FixDbNull<bool>(data["NeedsAuthentication"]), // NeedsAuthentication
        Utils.FixDbNull<string>(data["UserName"]), // UserName
        Utils.FixDbNull<string>(data["SmtpPassword"]), // SmtpPassword
        Utils.FixDbNullNullableInt(data["PasswordKeyHash"]), // PasswordKeyHash
        Utils.FixDbNull<byte>(data["MailSsl"]), // MailSSL
        Utils.FixDbNull<bool?>(data["MailNow"]), // MailNow
        Utils.FixDbNull<bool?>(data["SendAlertReports"]), // SendAlertReports
        Utils.FixDbNull<bool?>(data["SendEventAlerts"]), // SendEventAlerts
        Utils.FixDbNullNullableDateTime(data["LastMailed"]), // LastMailed
        Utils.FixDbNullInt(data["Error"]), // Error
        Utils.FixDbNullNullableDateTime(data["Lasttried"]), // Lasttried
        Utils.FixDbNull<Domain.AlertMailing.AlertProtocol>(data["AlertProtocol"]), // AlertProtocol
        Utils.FixDbNull<System.Guid>(data["ClientId"]),  // ClientId
        Utils.FixDbNull<System.Guid>(data["TenantId"]),  // TenantId
        Utils.FixDbNull<string>(data["ClientSecret"]), // ClientSecret
        Utils.FixDbNull<int>(data["GraphEndpoint"]) // GraphEndpoint
      );
    }

    /// <summary>
    /// If the stored hash is 123 and the config hash is 456, the row is rejected. Under C#'s lifted
    /// != operator, a null stored hash counts as different from any non-null config hash.
    /// </summary>
    protected override bool IsValid(TsysMailConfigCachedRow data) {
      if(data.Authenticate && data.PasswordKeyHash != scanConfig.CredentialEncryptionHash) {
        return false;
      }

      return true;
    }
  }
}
