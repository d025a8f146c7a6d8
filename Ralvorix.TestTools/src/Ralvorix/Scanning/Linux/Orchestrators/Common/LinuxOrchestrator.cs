using System;
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using PrineMex.Domain.Linux.Enums;
using Ralvorix.Scanning.Mac;

namespace Ralvorix.Scanning.Linux.Orchestrators.Common
{
    /// <summary>What one scan's orchestrators share: where the commands run, the device, and the result they fill.</summary>
    public class LinuxScanContext
    {
        public LinuxScanContext(DataSource source, PrineMex.Domain.Linux.ILinux device, IScanLogging logging,
            IEnumerable<string> fileScanningPaths)
        {
            Source = source;
            Device = device;
            Logging = logging;
            FileScanningPaths = fileScanningPaths ?? new string[0];
        }

        public DataSource Source { get; }
        public PrineMex.Domain.Linux.ILinux Device { get; }
        public IScanLogging Logging { get; }
        public IEnumerable<string> FileScanningPaths { get; }
        public LinuxScanResult Result { get; } = new LinuxScanResult();
    }

    /// <summary>
    /// Reads one section of a scan. A failing or unanswered section is logged and reported as not scanned
    /// (SectionInfos), so the database keeps what it had; the other sections go on.
    /// </summary>
    public abstract class LinuxOrchestrator
    {
        /// <summary>The section this orchestrator reports, or null for one that only completes the device.</summary>
        public abstract LinuxSection? Section { get; }

        public void Scan(LinuxScanContext context)
        {
            bool scanned;
            try
            {
                scanned = Run(context);
            }
            catch (Exception ex)
            {
                context.Logging?.LogSection("LinuxScanning", "Section " + (Section?.ToString() ?? GetType().Name) + " failed: " + ex.Message);
                scanned = false;
            }

            if (Section.HasValue)
            {
                context.Result.SectionInfos.Add(new LinuxSectionInfo { Section = Section.Value, SectionScanned = scanned });
            }
        }

        /// <summary>Reads the section into the context's result; false when the host gave no usable answer.</summary>
        protected abstract bool Run(LinuxScanContext context);

        /// <summary>Puts a list into the result when there is one.</summary>
        protected static bool Fill<T>(List<T> found, List<T> target)
        {
            if (found == null) return false;
            target.AddRange(found);
            return true;
        }
    }
}
