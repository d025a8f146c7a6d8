/*
 * Lookup record for a region, holding an integer RegionId with a code, a name, an icon and a
 * region string.
 */
namespace LS.Models.AWS
{
    public class AwsRegion
    {
        public int RegionId { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public string Icon { get; set; }

        public string Region { get; set; }
    }
}
