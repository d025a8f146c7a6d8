/*
 * Record for an asset group with an id, a name and two flags, Builtin and Dynamic, that default to
 * false.
 */
using System.Web;

namespace LS.Models
{
    public class AssetGroup
    {
        public AssetGroup()
        {
        }

        public int AssetGroupId { get; set; }

        public string Name { get; set; }

        public bool Builtin { get; set; }

        public bool Dynamic { get; set; }
    }
}
