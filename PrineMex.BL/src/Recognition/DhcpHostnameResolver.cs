/*
 * Finds a device hostname in stored DHCP fingerprints for a MAC address. Resolve loads the
 * fingerprints through the injected repository, optionally within a given database context. It
 * reads the JSON Data of each protocol 4 record as Dhcpv4Info and passes the DHCP hostname, with
 * the MAC, to DeviceNames.Normalize. A blank MAC, a null list, malformed JSON or a null result
 * from Normalize never throws; Resolve returns null instead.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using Ralvorix.PassiveScanning.Domain;
using PrineMex.Domain.Recognition;
using PrineMex.IBL.Recognition;
using PrineMex.IDL.Recognition;
using Newtonsoft.Json;

namespace PrineMex.BL.Recognition
{
  [global::System.CLSCompliant(false)]
  public class DhcpHostnameResolver : IDhcpHostnameResolver
  {
    private readonly IDeviceFingerPrintRepository fingerPrintRepository;

    public DhcpHostnameResolver(IDeviceFingerPrintRepository deviceFingerPrintRepository)
    {
      // Fails at construction on a null repository, so Resolve can use it without checks.
      fingerPrintRepository = deviceFingerPrintRepository ?? throw new global::System.ArgumentNullException(global::StringLookup.bfa(1317146195));
    }

    public string Resolve(string macAddress, IDbContext context = null)
    {
      if (string.IsNullOrWhiteSpace(macAddress))
      {
        return null;
      }

      IList<DeviceFingerPrint> fingerPrints = fingerPrintRepository.GetByMacAddress(macAddress, context);

      if (fingerPrints == null)
      {
        return null;
      }

      // Only protocol 4 records are tried, newest (LastChanged, the stamp a fingerprint gets when stored) first, so the first usable hostname wins
      // and older fingerprints are only a fallback.
      foreach (var fp in fingerPrints.Where(fp => fp.Protocol == 4 /*v4*/).OrderByDescending(fp => fp.LastChanged).ToList())
      {
        // A null from Normalize skips this record, so the next older fingerprint is tried.
        var hostname = ExtractHostname(ParseDhcpHostName(fp.Data), macAddress);

        if (hostname != null)
        {
          return hostname;
        }
      }

      return null;
    }

    private static string ParseDhcpHostName(string json)
    {
      if (string.IsNullOrWhiteSpace(json))
      {
        return null;
      }

      try
      {
        var details = JsonConvert.DeserializeObject<Dhcpv4Info>(json);

        // JSON that is literally null yields a null object, and the null-conditional then returns
        // null.
        return details?.DhcpHostName;
      }
      catch (JsonException)
      {
        // Only JsonException is caught; other failures still propagate to the caller of Resolve.
        return null;
      }
    }

    private static string ExtractHostname(string hostname, string macAddress)
    {
      return DeviceNames.Normalize(hostname, macAddress);
    }
  }
}
