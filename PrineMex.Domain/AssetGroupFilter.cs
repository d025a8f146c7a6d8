/*
 * Holds one filter rule of an asset group, linked to it by AssetGroupId, with integer Compare and
 * Operator codes and two comparison strings. Clone copies every field into a new instance, which
 * AssetGroup.Clone uses to give each copy its own filters.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain {
    [ComVisible(false)]
    public class AssetGroupFilter {
        public int FilterId { get; set; }
        public int AssetGroupId { get; set; }

        public int Compare { get; set; }
        public int Operator { get; set; }
        public string Comparevalue { get; set; }
        public string VersionCompareValue { get; set; }

        public AssetGroupFilter Clone() => new AssetGroupFilter() {
            FilterId = FilterId,
            AssetGroupId = AssetGroupId,
            Compare = Compare,
            Operator = Operator,
            Comparevalue = Comparevalue,
            VersionCompareValue = VersionCompareValue
        };
    }

}
