using System;
using System.Collections.Generic;
using PrineMex.Domain.Mac;

namespace PrineMex.BL.Softwares
{
    /// <summary>
    /// Treats two Mac applications as equal when they agree on every column the repository groups
    /// duplicates by (asset, software, version, description, path, runtime, 64-bit Intel code).
    /// </summary>
    public class MacApplicationComparer : IEqualityComparer<MacApplication>
    {
        public bool Equals(MacApplication x, MacApplication y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x == null || y == null) return false;
            return x.AssetId == y.AssetId && x.SoftwareUniId == y.SoftwareUniId && x.Version == y.Version
                && x.Description == y.Description && x.Path == y.Path && x.RuntimeEnvironment == y.RuntimeEnvironment
                && x.Has64BitIntelCode == y.Has64BitIntelCode;
        }

        public int GetHashCode(MacApplication obj)
        {
            var hash = new HashCode();
            hash.Add(obj.AssetId);
            hash.Add(obj.SoftwareUniId);
            hash.Add(obj.Version);
            hash.Add(obj.Description);
            hash.Add(obj.Path);
            hash.Add(obj.RuntimeEnvironment);
            hash.Add(obj.Has64BitIntelCode);
            return hash.ToHashCode();
        }
    }
}
