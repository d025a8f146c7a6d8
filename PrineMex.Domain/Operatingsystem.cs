using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class OperatingSystem
    {
        public int Osid { get; set; }

        public int AssetId { get; set; }

        public string BuildType { get; set; }

        public string Caption { get; set; }

        public string Codeset { get; set; }

        /// <summary>
        /// Country code
        /// </summary>
        public string Countrycode { get; set; }

        /// <summary>
        /// Miliseconds a day.
        /// </summary>
        public decimal? Currenttimezone { get; set; }

        /// <summary>
        /// DEP is configured to exclusively apply to essential Windows programs– those that reside in the Windows folder – and 32-bit programs. 
        /// </summary>
        public bool? DataExecutionPrevention32BitApplications { get; set; }

        /// <summary>
        /// DEP is available on the machine.
        /// </summary>
        public bool? DataExecutionPreventionAvailable { get; set; }

        /// <summary>
        /// Whether the DEP will be used for Windows drivers.
        /// </summary>
        public bool? DataExecutionPreventionDrivers { get; set; }

        /// <summary>
        /// Indicates what level of DEP (Data Execution Prevention) protection is applied to support measures that are intended to prevent malicious attacks.
        /// </summary>
        public decimal? DataExecutionPreventionSupportpolicy { get; set; }

        /// <summary>
        /// Informs whether we are in debug mode.
        /// </summary>
        public bool? Debug { get; set; }

        /// <summary>
        /// Level of encryption.
        /// </summary>
        public decimal? EncryptionLevel { get; set; }

        /// <summary>
        /// Indicates the level of clock cycle boost to be provided to applications that are in the foreground on workstations and applications that are running in the background on servers.
        /// </summary>
        public int? ForegroundApplicationBoost { get; set; }

        /// <summary>
        /// Date of install.
        /// </summary>
        public DateTime? InstallDate { get; set; }

        /// <summary>
        /// System cache has been configured for best system performance.
        /// </summary>
        public bool? LargeSystemCache { get; set; }

        /// <summary>
        /// Gets or sets The maximum memory size per process.
        /// </summary>
        public decimal? MaxProcessMemorySize { get; set; }

        /// <summary>
        /// For internal use to detect exceeding number of licensees.
        /// </summary>
        public decimal? NumberOfLicensedUsers { get; set; }

        /// <summary>
        /// Organization the OS is licensed to.
        /// </summary>
        public string Organization { get; set; }

        /// <summary>
        /// Language.
        /// </summary>
        public decimal? OsLanguage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the product suites (server or server cluster) available on a machine.
        /// </summary>
        public decimal? OsProductSuite { get; set; }

        /// <summary>
        /// Gets or sets the operating system type.
        /// </summary>
        public decimal? OsType { get; set; }

        /// <summary>
        /// Gets or sets the description of OSType + other information like if it's virtual.
        /// </summary>
        public string OtherTypeDescription { get; set; }

        /// <summary>
        /// Plus ID - used only with windows xp.
        /// </summary>
        public string PlusProductId { get; set; }

        /// <summary>
        /// Plus version.
        /// </summary>
        public string PlusVersionNumber { get; set; }

        /// <summary>
        /// Type of OS of Desktop = 1, Server = 3, Domain Controller = 2.
        /// </summary>
        public decimal? ProductType { get; set; }

        /// <summary>
        /// User of the OS.
        /// </summary>
        public string RegisteredUser { get; set; }

        /// <summary>
        /// Serial number provided by original manufacturer.
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets The service pack major version number.
        /// </summary>
        public decimal? ServicePackMajorVersion { get; set; }

        /// <summary>
        /// Gets or sets The service pack minor version number.
        /// </summary>
        public decimal? ServicePackMinorVersion { get; set; }

        /// <summary>
        /// Total swap space in bytes that might be available to the operating system. A value of -1 indicates that the swap space is unlimited. 
        /// </summary>
        public decimal? SizeStoredInPagingFiles { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the product suites available on the operating system installed on a machine.
        /// </summary>
        public decimal? Suitemask { get; set; }

        /// <summary>
        /// Gets or sets the name of the disk drive from which the Windows operating system starts.
        /// </summary>
        public string SystemDevice { get; set; }

        /// <summary>
        /// Gets or sets the logical disk drive on which the operating system is installed.
        /// </summary>
        public string SystemDrive { get; set; }

        /// <summary>
        /// Gets or sets The number of 1024-byte units that make up memory.
        /// </summary>
        public decimal? TotalVirtualMemorysize { get; set; }

        /// <summary>
        /// Gets or sets total number of kilobytes that can be mapped into the operating system's memory.
        /// </summary>
        public decimal? TotalVisibleMemorySize { get; set; }

        /// <summary>
        /// Version number of the OS.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the windows installation directory.
        /// </summary>
        public string WindowsDirectory { get; set; }

        /// <summary>
        /// Set when the object is constructed; callers overwrite it when a different timestamp is
        /// needed.
        /// </summary>
        public DateTime Lastchanged { get; set; }

        /// <summary>
        /// Default constructor stamps Lastchanged with the local time.
        /// </summary>
        public OperatingSystem()
        {
            this.Lastchanged = DateTime.Now;
        }
    }
}
