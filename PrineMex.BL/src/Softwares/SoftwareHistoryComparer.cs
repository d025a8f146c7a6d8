using System;
using System.Collections.Generic;
using PrineMex.Domain.Softwares;

namespace PrineMex.BL.Softwares
{
    /// <summary>
    /// Treats two software history rows as equal when they agree on every column the repository
    /// groups duplicates by (asset, software, version, install date, action, user, MSI, store, 32-bit).
    /// </summary>
    public class SoftwareHistoryComparer : IEqualityComparer<SoftwareHistory>
    {
        public bool Equals(SoftwareHistory x, SoftwareHistory y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x == null || y == null) return false;
            return x.AssetId == y.AssetId && x.SoftwareId == y.SoftwareId && x.SoftwareVersion == y.SoftwareVersion
                && x.InstallDate == y.InstallDate && x.Action == y.Action && x.CurrentUser == y.CurrentUser
                && x.MSI == y.MSI && x.MsStore == y.MsStore && x.Is32Bit == y.Is32Bit;
        }

        public int GetHashCode(SoftwareHistory obj)
        {
            var hash = new HashCode();
            hash.Add(obj.AssetId);
            hash.Add(obj.SoftwareId);
            hash.Add(obj.SoftwareVersion);
            hash.Add(obj.InstallDate);
            hash.Add(obj.Action);
            hash.Add(obj.CurrentUser);
            hash.Add(obj.MSI);
            hash.Add(obj.MsStore);
            hash.Add(obj.Is32Bit);
            return hash.ToHashCode();
        }
    }
}
