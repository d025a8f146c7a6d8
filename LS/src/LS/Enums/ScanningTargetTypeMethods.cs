/*
 * Chooses the small icon file name shown for each kind of scanning target. Members that the switch
 * does not name fall through to domain.gif.
 */
namespace LS.Enums
{
    public static class ScanningTargetTypeMethods
    {
        /// <summary>
        /// Extension method, so callers write target.GetIcon(). The result is a bare file name with
        /// no folder.
        /// </summary>
        public static string GetIcon(this ScanningTargetType value)
        {
            switch (value)
            {
                case ScanningTargetType.Workgroup:
                    return "workgroup.png";
                case ScanningTargetType.IPRange:
                    return "network.gif";
                case ScanningTargetType.AssetGroup:
                    return "tag_green.png";
                case ScanningTargetType.AssetType:
                    return "mapping.png";
                case ScanningTargetType.Report:
                    return "report.png";
                case ScanningTargetType.WindowsComputer:
                    return "cok.png";
                case ScanningTargetType.ADComputerPath:
                    return "ou.gif";
                case ScanningTargetType.ADUserOrGroupPath:
                    return "user.png";
                // Both event-log targets, whether they name one Windows computer or an AD path,
                // share event.png.
                case ScanningTargetType.WindowsComputerEventlog:
                case ScanningTargetType.ADPathEventlog:
                    return "event.png";
                case ScanningTargetType.AwsRegion:
                    return "aws16.png";
                case ScanningTargetType.Office365:
                    return "office365_16.png";
                case ScanningTargetType.Azure:
                    return "azure16.png";
                case ScanningTargetType.Intune:
                    return "intune16.png";
                // This also covers any value cast from an integer that matches no member, since
                // the switch never throws.
                default:
                    return "domain.gif";
            }
        }
    }
}
