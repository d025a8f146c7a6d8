using System.Collections.Generic;

namespace App.Viewers
{
    public static class RegionNameConverter
    {
        /// <summary>
        /// A new dictionary is built on each call, so a caller may change its copy without
        /// affecting others. It maps cloud region codes to display titles, and codes not listed
        /// have no entry.
        /// </summary>
        public static Dictionary<string, string> ParameterValueConverter()
        {
            return new Dictionary<string, string>
            {
                {"ap-south-1", "Asia Pacific (Mumbai)"},
                {"ap-northeast-2", "Asia Pacific (Seoul)"},
                {"ap-southeast-1", "Asia Pacific (Singapore)"},
                {"ap-southeast-2", "Asia Pacific (Sydney)"},
                {"ap-northeast-1", "Asia Pacific (Tokyo)"},
                {"ca-central-1", "Canada (Central)"},
                {"eu-central-1", "EU (Frankfurt)"},
                {"eu-west-1", "EU (Ireland)"},
                {"eu-west-2", "EU (London)"},
                {"eu-west-3", "EU (Paris)"},
                {"eu-north-1", "EU (Stockholm)"},
                {"sa-east-1", "South America (São Paulo)"},
                {"us-east-1", "US East (N. Virginia)"},
                {"us-east-2", "US East (Ohio)"},
                {"us-west-1", "US West (N. California)"},
                {"us-west-2", "US West (Oregon)"}
            };
        }
    }
}
