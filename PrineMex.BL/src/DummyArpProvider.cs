/*
 * Stands in for an ARP source that knows nothing: every call returns a new, empty dictionary.
 */
using System.Collections.Generic;
using Ralvorix.VCenterScanning.Interfaces;

namespace PrineMex.BL;

public class DummyArpProvider : IArpProvider
{
    #region IArpProvider implementations

    public IDictionary<string, string> GetIpInfo()
    {
        return new Dictionary<string, string>(0);
    }

    #endregion
}
