/*
 * Collects what a scan produces: organizations, error texts for scanning targets, and Error
 * objects; each list is get-only and starts empty.
 */
namespace PrineMex.Domain.Office365
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class Office365ScanResult
    {
        public List<Office365Organization> Organizations { get; } = new List<Office365Organization>();

        public List<string> ScanningTargetErrors { get; } = new List<string>();

        public List<Error> Errors { get; } = new List<Error>();
    }
}
