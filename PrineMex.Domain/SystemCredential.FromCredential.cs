using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Strings;

namespace PrineMex.Domain
{
  public partial class SystemCredential
  {
    /// <summary>
    /// The stored form of a cached credential (the scanners hand it to the cloud agents): its
    /// secrets in plain text, its type as the number the Credentials table stores.
    /// </summary>
    public SystemCredential(ICredential credential)
      : this(credential.DisplayName, credential.Username, credential.Password.SecureStringToString())
    {
      Id = credential.Id;
      Credtype = (int)credential.Type;
      Flags = credential.Flags;
      Password2 = credential.Password2.SecureStringToString();
      IsGlobalKey = credential.IsGlobal;
      SshKey = credential.SSHKey.SecureStringToString();
      AzureApplicationId = credential.AzureApplicationId;
      IntuneApplicationId = credential.IntuneApplicationId;
      JsonKey = credential.JsonKey.SecureStringToString();
      ApiURL = credential.ApiURL;
      ApiKey = credential.ApiKey.SecureStringToString();
      Context = credential.Context;
      SshSubType = credential.SshSubType;
      AwsRegionCode = credential.AwsRegionCode;
    }

    /// <summary>
    /// The region an AWS IAM credential is limited to (the cached credential's; the Credentials table has no such
    /// column).
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public string AwsRegionCode { get; set; }
  }

  public static class CredentialExtensions
  {
    public static SystemCredential ToSystemCredential(this ICredential credential) => new SystemCredential(credential);
  }
}
