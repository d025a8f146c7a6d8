/*
 * Describes a named group of assets with its built-in and dynamic flags, its member assets and the
 * filters that select them. Clone gives each copy its own filter objects through
 * AssetGroupFilter.Clone, so editing a filter in one group leaves the other group unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace PrineMex.Domain {
    [ComVisible(false)]
    public class AssetGroup {


        public AssetGroup() {
            Assets = new List<Asset>();
            AssetGroupFilters = new List<AssetGroupFilter>();
        }

        public int AssetGroupId { get; set; }
        public string Name { get; set; }
        public bool Builtin { get; set; }
        public bool? Dynamic { get; set; }

        public List<Asset> Assets { get; set; }
        public List<AssetGroupFilter> AssetGroupFilters { get; set; }

        /// <summary>
        /// The copy shares the same Assets list, so adding or removing an asset in one group shows
        /// in the other. CloudStatus is not copied and stays null.
        /// </summary>
        public AssetGroup Clone() => new AssetGroup() {
            AssetGroupId = AssetGroupId,
            Name = Name,
            Builtin = Builtin,
            Dynamic = Dynamic,

            AssetGroupFilters = AssetGroupFilters.Select(x => x.Clone()).ToList(),
            Assets = Assets
        };


        public string CloudStatus { get; set; }
    }
}
