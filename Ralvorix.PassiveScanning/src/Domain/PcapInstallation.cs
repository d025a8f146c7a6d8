/*
 * Holds string details of a pcap installation and works out an install state from them.
 * VerifyPcapVersion grades the version, VerifyInstallation marks the install as Ok when every
 * required file exists, and ToString writes all fields out for logging. InstallState starts as
 * missing and only those two methods change it, so the final state depends on which of them ran
 * last.
 */
using System.Text.RegularExpressions;
using PrineMex.Utilities;

namespace Ralvorix.PassiveScanning.Domain
{
	public class PcapInstallation
	{
		/// <summary>
		/// Installs not named Npcap whose display version is below 0.96 count as obsolete.
		/// </summary>
		private static readonly Version ModernPcapVersion = new Version(0, 96);

		public string DisplayName { get; set; }

		public string DisplayVersion { get; set; }

		public string Publisher { get; set; }

		public string UninstallString { get; set; }

		public string UrlInfoAbout { get; set; }

		public string UrlUpdateInfo { get; set; }

		public string VersionMajor { get; set; }

		public string VersionMinor { get; set; }

		public string DriverPath { get; set; }

		public string DriverVersionMajor { get; set; }

		public string DriverVersionMinor { get; set; }

		public string DriverDisplayName { get; set; }

		public string DriverGroup { get; set; }

		public bool ArePCapFilesPresent { get; set; }

		public PcapInstallationState InstallState { get; private set; } = PcapInstallationState.PcapInstallationMissing;

		private void SetInstallState(PcapInstallationState installState)
		{
			this.InstallState = installState;
		}

		public PcapInstallation VerifyPcapVersion()
		{
			// All four strings must be non-blank, or the state is set to missing.
			if (!string.IsNullOrWhiteSpace(VersionMajor) && 
				!string.IsNullOrWhiteSpace(VersionMinor) && 
				!string.IsNullOrWhiteSpace(DisplayName) && 
				!string.IsNullOrWhiteSpace(DisplayVersion))
			{
				int major;
				// A failed parse leaves the value at 0, which the Npcap check below treats as
				// obsolete.
				int.TryParse(VersionMajor, out major);
				int minor;
				int.TryParse(VersionMinor, out minor);
				// Keeps only the leading two- or three-part number, so "4.1.2 beta" becomes
				// "4.1.2". With no match the result is empty, Version.TryParse fails, and the
				// state is left unchanged.
				DisplayVersion = Regex.Match(DisplayVersion, "^[0-9]+.[0-9]+(.[0-9]+)?", RegexOptions.None, TimeSpan.FromMilliseconds(200.0)).ToString();
				// Names containing "npcap" in any case are graded by the major and minor fields,
				// and all others by DisplayVersion.
				if (!DisplayName.ToLowerInvariant().Contains("npcap"))
				{
					Version resultDisplayVersion;
					if (Version.TryParse(DisplayVersion, out resultDisplayVersion) && resultDisplayVersion < ModernPcapVersion)
					{
						SetInstallState(PcapInstallationState.PcapInstallationObsolete);
					}
				}
				else if (major < 4 || minor < 1)
				{
					// Major and minor are compared separately, so 4.0 and 5.0 both count as
					// obsolete while 4.1 does not.
					SetInstallState(PcapInstallationState.PcapInstallationObsolete);
				}
			}
			else
				SetInstallState(PcapInstallationState.PcapInstallationMissing);
			// Returns the same instance so the call can be chained.
			return this;
		}

		public override string ToString()
		{
			return $"Pcap installation found: {this.InstallState.GetDescription()}\nDisplayName    = {DisplayName}\nDisplayVersion = {DisplayVersion}\nPublisher      = {Publisher}\nUninstallString= {UninstallString}\nUrlInfoAbout   = {UrlInfoAbout}\nUrlUpdateInfo  = {UrlUpdateInfo}\nVersionMajor   = {VersionMajor}\nVersionMinor   = {VersionMinor}\nDriverPath     = {DriverPath}\nDriverMajor    = {DriverVersionMajor}\nDriverMinor    = {DriverVersionMinor}\nDriverDisplay  = {DriverDisplayName}\nDriverGroup    = {DriverGroup}\nPcapDll found  = {this.ArePCapFilesPresent}";
		}

		public void VerifyInstallation(List<string?> requiredFiles)
		{
			// An empty list counts as success. A null entry counts as missing, because File.Exists
			// returns false for null. If any file is missing, neither ArePCapFilesPresent nor the
			// state is changed.
			bool flag = true;
			foreach (string? requiredFile in requiredFiles)
			{
				if (!File.Exists(requiredFile))
				{
					flag = false;
				}
			}
			if (flag)
			{
				ArePCapFilesPresent = true;
				SetInstallState(PcapInstallationState.PcapInstallationOk);
			}
		}
	}
}
