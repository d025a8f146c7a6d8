using System;

namespace PrineMex.Utilities.License.LicenseFactories
{
  public class LicenseInformation
  {
    public DateTime Date { get; }
    public LicenseType Type { get; }
    public string OrderReference { get; }
    public int AllowedServers { get; }
    public int AllowedAssets { get; }
    public bool Authorised { get; }
    public string OrderedByEmail { get; }

    /// <summary>Whether the key itself passed its own validation (EncodedLicenseInformation.Validated).</summary>
    public bool Validated { get; } = true;

    /// <summary>
    /// The constructor takes assets before servers, the reverse of the property order. Both are
    /// int, so swapped arguments still compile.
    /// </summary>
    public LicenseInformation(DateTime date, LicenseType type, string orderReference, int allowedAssets, int allowedServers, bool authorised)
    {
      Date = date;
      Type = type;
      OrderReference = orderReference;
      AllowedAssets = allowedAssets;
      AllowedServers = allowedServers;
      Authorised = authorised;
    }

    /// <summary>
    /// The decoder's form: the key's name field is its order reference; a key names no server count.
    /// </summary>
    public LicenseInformation(DateTime date, LicenseType type, string orderReference, string orderedByEmail, int allowedAssets, bool authorised, bool validated)
      : this(date, type, orderReference, allowedAssets, 0, authorised)
    {
      OrderedByEmail = orderedByEmail;
      Validated = validated;
    }

  }
}
