using System;
using System.Collections.Generic;
using PrineMex.Domain.Softwares;

namespace PrineMex.BL.Softwares
{
    /// <summary>
    /// Treats two software rows as equal when they agree on every column the repository groups
    /// duplicates by (asset, software, version, current user, MSI, store, install location, 32-bit),
    /// and on the install date too when compareInstallDate is set.
    /// </summary>
    public class SoftwareComparer : IEqualityComparer<Software>
    {
        private readonly bool _compareInstallDate;

        public SoftwareComparer(bool compareInstallDate)
        {
            _compareInstallDate = compareInstallDate;
        }

        public bool Equals(Software x, Software y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x == null || y == null) return false;
            return x.AssetId == y.AssetId && x.SoftwareUniId == y.SoftwareUniId && x.SoftwareVersion == y.SoftwareVersion
                && x.CurrentUser == y.CurrentUser && x.MSI == y.MSI && x.MsStore == y.MsStore
                && x.InstallLocation == y.InstallLocation && x.Is32Bit == y.Is32Bit
                && (!_compareInstallDate || x.InstallDate == y.InstallDate);
        }

        public int GetHashCode(Software obj)
        {
            var hash = new HashCode();
            hash.Add(obj.AssetId);
            hash.Add(obj.SoftwareUniId);
            hash.Add(obj.SoftwareVersion);
            hash.Add(obj.CurrentUser);
            hash.Add(obj.MSI);
            hash.Add(obj.MsStore);
            hash.Add(obj.InstallLocation);
            hash.Add(obj.Is32Bit);
            if (_compareInstallDate) hash.Add(obj.InstallDate);
            return hash.ToHashCode();
        }
    }
}
