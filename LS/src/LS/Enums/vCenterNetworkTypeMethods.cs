/*
 * Picks icon file names for VCenterNetworkType values from the Citrix interface images. GetIcon
 * and GetHeadIcon make the same three-way choice and differ only by the _2_ variant of each file.
 */
namespace LS.Enums
{
    public static class vCenterNetworkTypeMethods
    {
        public static string GetIcon(this VCenterNetworkType value)
        {
            if (value == VCenterNetworkType.Physical)
                return "CitrixPhysicalInterface16.png";

            if (value == VCenterNetworkType.Virtual)
                return "CitrixVirtualInterface16.png";

            // Every value other than Physical or Virtual ends up with the console image.
            return "CitrixConsoleInterface16.png";
        }

        public static string GetHeadIcon(this VCenterNetworkType value)
        {
            if (value == VCenterNetworkType.Physical)
                return "CitrixPhysicalInterface_2_16.png";

            if (value == VCenterNetworkType.Virtual)
                return "CitrixVirtualInterface_2_16.png";

            return "CitrixConsoleInterface_2_16.png";
        }
    }
}
