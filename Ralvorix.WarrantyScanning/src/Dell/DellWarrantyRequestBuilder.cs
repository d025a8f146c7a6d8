using PrineMex.Utilities;
using Ralvorix.WarrantyScanning.Helper;
using System;
using System.Collections.Generic;

namespace Ralvorix.WarrantyScanning.Dell
{
    /// <summary>
    /// The returned list keeps first-seen order. For case variants of the same tag, the first
    /// spelling wins.
    /// </summary>
    public static class DellWarrantyRequestBuilder
    {
        /// <summary>
        /// Builds the unique service tags to request coverage for, alongside the number of assets
        /// skipped because no service tag is assigned to them.
        /// </summary>
        public static (List<string> serviceTags, int tagCount) Build(IEnumerable<DellWarrantyDeviceData> assets)
        {
            List<string> serviceTags = new List<string>();
            HashSet<string> distinctServiceTags = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
            int tagCount = 0;

            foreach (DellWarrantyDeviceData asset in assets)
            {
                // Whitespace-only serials trim to empty, so they are counted in tagCount and never
                // requested.
                string serial = asset.Serialnumber?.Trim();

                if (string.IsNullOrEmpty(serial))
                {
                    tagCount++;
                    continue;
                }

                // HashSet.Add returns false for a repeat, so "ABC1" and "abc1" produce one entry.
                if (distinctServiceTags.Add(serial))
                {
                    serviceTags.Add(serial);
                }
            }

            return (serviceTags, tagCount);
        }
    }
}
