/*
 * Minimal record that pairs an integer AssetId with an AssetName.
 */
using System.Web;

namespace LS.Models
{
    public class Asset
    {
        public Asset()
        {

        }

        public int AssetId { get; set; }

        public string AssetName { get; set; }

    }
}
