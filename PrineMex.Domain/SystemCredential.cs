/*
 * Holds one stored credential: name, user name, secrets, type, flags and several cloud and API
 * fields. Equality and hashing rest only on Id, Name, Username and Credtype, with the names
 * compared without regard to case. Two credentials that differ only in password or key therefore
 * compare equal.
 */
using System;
using System.Runtime.InteropServices;
using PrineMex.Utilities.Credentials;

namespace PrineMex.Domain
{
  [ComVisible(false)]
  public partial class SystemCredential : IEntity, IEquatable<SystemCredential>, ICloud
  {
    public int Id { get; set; }
    public string Name { get; set; }
    public string Username { get; set; }
    public string Password { get; set; }
    public int Credtype { get; set; }
    public bool Blank { get; set; }
    public byte Flags { get; set; }
    public string Password2 { get; set; }
    public bool IsGlobalKey { get; set; }
    public string SshKey { get; set; }
    public int? KeyHash { get; set; }
    public System.Guid? AzureApplicationId { get; set; }
    public System.Guid? IntuneApplicationId { get; set; }
    public string JsonKey { get; set; }
    public string ApiURL { get; set; }

    /// <summary>
    /// For MS cloud credentials the user name carries the tenant id; null when it is no GUID.
    /// </summary>
    public System.Guid? TenantId => System.Guid.TryParse(Username, out var tenantId) ? tenantId : null;

    /// <summary>
    /// Sets only these three values; Credtype stays 0 here, unlike the 1 that the parameterless
    /// constructor gives.
    /// </summary>
    public SystemCredential(string name, string username, string password)
    {
      Name = name;
      Username = username;
      Password = password;
    }

    public SystemCredential()
    {
      Credtype = 1;
      Blank = false;
      Flags = 0;
      IsGlobalKey = false;
    }

    public bool Equals(SystemCredential other)
    {
      if (ReferenceEquals(other, null)) return false;
      if (ReferenceEquals(this, other)) return true;
      // Names and user names match ignoring case, so Id 5 "Admin"/"root" type 1 equals Id 5
      // "admin"/"ROOT" type 1; Password, keys and all other fields are not compared.
      return Id == other.Id && string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase) && string.Equals(Username, other.Username, StringComparison.OrdinalIgnoreCase) && Credtype == other.Credtype;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      var sc = obj as SystemCredential;
      // An object of another type fails the as cast and compares false.
      return sc != null && Equals(sc);
    }

    public override int GetHashCode()
    {
      unchecked
      {
        // Uses the same fields and the same case-insensitive comparer as Equals, so equal
        // credentials always hash alike. Example: Id 2, both names null and Credtype 1 step
        // through 2, 794 and 315218, then 315218 × 397 = 125141546, XOR 1 = 125141547; unchecked
        // lets larger values wrap instead of throwing.
        var hashCode = Id;
        hashCode = (hashCode * 397) ^ (Name != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Name) : 0);
        hashCode = (hashCode * 397) ^ (Username != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Username) : 0);
        hashCode = (hashCode * 397) ^ Credtype;
        return hashCode;
      }
    }

    public static bool operator ==(SystemCredential left, SystemCredential right)
    {
      // Calls the static object.Equals, which returns true for two nulls, false for one null, and
      // otherwise the instance Equals above.
      return Equals(left, right);
    }

    public static bool operator !=(SystemCredential left, SystemCredential right)
    {
      return !Equals(left, right);
    }
    public string ApiKey { get; set; }
    public string CloudId { get; set; }
    public string Context { get; set; }
    public bool KeyHashValid { get; set; }
    public DateTime? LastChanged { get; set; }
    public string SccmServer { get; set; }
    public SshCredentialSubType? SshSubType { get; set; }
    // The SNMPv3/certificate members the cloud link's credential handler writes (columns of the same names).
    public string CertificateThumbprint { get; set; }
    public int PrivacyProtocol { get; set; }
    public int AuthenticationDigest { get; set; }
  }
}
