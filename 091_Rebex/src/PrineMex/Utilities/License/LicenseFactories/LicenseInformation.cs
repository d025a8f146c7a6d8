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

  }
}
