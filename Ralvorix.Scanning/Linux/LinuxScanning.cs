/*
 * Collects an inventory of a Linux or other Unix host by running shell commands through a
 * DataSource and parsing their text output into a LinuxScanResult. ScanLinux is the entry point.
 * It fills the result step by step with hostname, system info, PCI and sound cards, interfaces and
 * MACs, default gateway, disks, HAL drives and volumes, installed software, uptime and SMBIOS
 * tables. ScanLinuxLocal first replaces the asset's address with the local one. Most probes try a
 * chain of commands and keep the first output that ErrorCheck does not reduce to an empty string,
 * and most steps catch and log their own exceptions so later steps still run.
 */
using System.Collections.Generic;
using Ralvorix.Scanning.Linux.Model;
using Ralvorix.Scanning.Mac;
using Ralvorix.Scanning.Utils;
using PrineMex.Utilities.MacAddresses;
using PrineMex.Utilities.Strings;
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using System.Text.RegularExpressions;

namespace Ralvorix.Scanning.Linux
{
	/// <summary>
	/// This class used to scan Linux devices.
	/// </summary>
	public class LinuxScanning
	{
		/// <summary>
		/// Logging object
		/// </summary>
		IScanLogging Logging { get; set; }

		/// <summary>
		/// The datasource used to scan Linux devices.
		/// </summary>
		private readonly DataSource _source;

		/// <summary>
		/// Converter for the "macaddress" scan step.
		/// </summary>
		private readonly MacAddressConverter _macConverter = new MacAddressConverter();

		/// <summary>
		/// Constructor for LinuxScanning.
		/// </summary>
		/// <param name="source">The <see cref="DataSource"/> object for scanning the Linux device.</param>
		public LinuxScanning(DataSource source, IScanLogging logging)
		{
			_source = source;
			Logging = logging;
		}

		/// <summary>
		/// This method scans a Linux device locally.
		/// </summary>
		/// <param name="asset">The <see cref="ILinux"/> device to be scanned.</param>
		/// <returns> The <see cref="LinuxScanResult"/> the device if it was successfully scanned locally.</returns>
		public LinuxScanResult ScanLinuxLocal(ILinux asset)
		{
			try
			{
				// Overwrites the asset's address with this machine's IPv4 so that the MAC ordering
				// in ScanLinux compares interfaces against the local address; if the lookup
				// throws, the error is logged and the scan continues with the address the asset
				// already had.
				asset.IpAddress = ScanningUtils.GetLocalIPv4Addres();
			}
			catch (Exception e)
			{
				Logging.LogToFile(e);
			}

			return ScanLinux(asset);
		}

		/// <summary>
		/// This method scans a Linux device.
		/// </summary>
		/// <param name="asset">The <see cref="ILinux"/> device to be scanned.</param>
		/// <returns> The <see cref="LinuxScanResult"/> the device if it was successfully scanned.</returns>
		public LinuxScanResult ScanLinux(ILinux asset)
		{
			// Every step writes into this result, and all of them sit inside one try, so an
			// exception that escapes a step skips all later steps while the partly filled result
			// is still returned.
			LinuxScanResult r = new LinuxScanResult();
			try
			{
                r.IpAddress = asset.IpAddress;
				r.AssetName = ScanHostname();
				r.SystemInfo = ScanSystemInfo();
				// ScanPciCardsInfo has no return value; it sets GraphicsCards and PciCards on r
				// directly.
				ScanPciCardsInfo(r);
				r.SoundCards = ScanSoundCardsInfo();
				r.NetworkDetection = ScanNetworkInfo(asset);

				foreach (LinuxNetworkDetection net in r.NetworkDetection)
				{
					bool containsipv4 = !string.IsNullOrWhiteSpace(net.Ip4) && Regex.IsMatch(net.Ip4, @"(^|[^\.0-9])" + asset.IpAddress);
					if (containsipv4)
					{
						r.MacAddresses.AddFirst(net.Mac);
					}
					else
					{
						r.MacAddresses.AddLast(net.Mac);
					}
				}

				// A MAC from ScanMacAddress is pushed in front of the interface MACs, so when the
				// asset had no known MAC this address ends up first in the list.
				if (string.IsNullOrEmpty(asset.Mac))
				{
					string mac = ScanMacAddress(asset);
					if (!string.IsNullOrEmpty(mac))
					{
						r.MacAddresses.AddFirst(mac);
					}
				}

				// Has to run after NetworkDetection is assigned, because the gateway is attached
				// to an interface already in that list and nothing happens when the list is empty.
				ScanDefaultGateway(r);
				r.HardDisks = ScanHardDisksInfo(asset, LogSection.LogLinuxDisks.ToString());
				r.OpticalDrives = ScanOpticalDrivesInfo();
				r.Volumes = ScanVolumesInfo();
                ScanSoftwareInfo(asset, r);
				r.Uptime = ScanUptime(asset);

				// smbiosPath ends up either as a usable tool path or as an empty string; arguments
				// starts as the probe argument for the run below and is then reused to hold that
				// probe's output.
				string smbiosPath = "";
				string arguments;
				LinuxSMBiosInfo dmiDecodeInfo;

				// scan smbios (Solaris 11)
				if (asset.isSolaris)
				{
					// Solaris hosts use the smbios tool with -e as the probe argument; all other
					// hosts use dmidecode with -V.
					arguments = " -e";
					dmiDecodeInfo = new SolarisSmBiosInfo();

					// check "which smbios"
					if (string.IsNullOrWhiteSpace(smbiosPath))
					{
						// First lookup runs with the second RunCommand argument false. Output
						// containing " smbios ", "smbios:" or "not found" is an error message from
						// which rather than a path, so it is discarded.
						smbiosPath = _source.RunCommand("which smbios", false) ?? "";
						if (smbiosPath.Contains(" smbios ") || smbiosPath.Contains("smbios:") || smbiosPath.ToLowerInvariant().Contains("not found"))
							smbiosPath = "";
					}

					// check /usr/sbin/smbios
					if (string.IsNullOrWhiteSpace(smbiosPath))
					{
						// The fixed locations are tested with the shell's -x test, which echoes 1
						// when the file is executable and 0 otherwise; only output containing "1"
						// keeps the path.
						smbiosPath = "/usr/sbin/smbios";
						string result = _source.RunCommand("[ -x " + smbiosPath + " ] && echo '1' || echo '0';", false) ?? "";
						if (!result.Contains("1"))
							smbiosPath = "";
					}

					// check /sbin/smbios
					if (string.IsNullOrWhiteSpace(smbiosPath))
					{
						smbiosPath = "/sbin/smbios";
						string result = _source.RunCommand("[ -x " + smbiosPath + " ] && echo '1' || echo '0';", false) ?? "";
						if (!result.Contains("1"))
							smbiosPath = "";
					}

					// check "which smbios"
					if (string.IsNullOrWhiteSpace(smbiosPath))
					{
						// Last attempt repeats which with the second RunCommand argument set to
						// true, the same flag this class passes as useSudo to the table reads.
						smbiosPath = _source.RunCommand("which smbios", true) ?? "";
						if (smbiosPath.Contains(" smbios ") || smbiosPath.Contains("smbios:") || smbiosPath.ToLowerInvariant().Contains("not found"))
							smbiosPath = "";
					}
				}

				// scan dmidecode
				else
				{
					arguments = " -V";
					dmiDecodeInfo = new DmiDecodeInfo();

					// check "which dmidecode"
					if (string.IsNullOrWhiteSpace(smbiosPath))
					{
						smbiosPath = _source.RunCommand("which dmidecode", false) ?? "";
						smbiosPath = smbiosPath.TrimEnd('\n');
						if (smbiosPath.Contains(" dmidecode ") || smbiosPath.Contains("dmidecode:") || smbiosPath.ToLowerInvariant().Contains("not found"))
							smbiosPath = "";
					}

					// check /usr/sbin/dmidecode
					if (string.IsNullOrWhiteSpace(smbiosPath))
					{
						smbiosPath = "/usr/sbin/dmidecode";
						string result = _source.RunCommand("[ -x " + smbiosPath + " ] && echo '1' || echo '0';", false) ?? "";
						if (!result.Contains("1"))
							smbiosPath = "";
					}

					// check /sbin/dmidecode
					if (string.IsNullOrWhiteSpace(smbiosPath))
					{
						smbiosPath = "/sbin/dmidecode";
						string result = _source.RunCommand("[ -x " + smbiosPath + " ] && echo '1' || echo '0';", false) ?? "";
						if (!result.Contains("1"))
							smbiosPath = "";
					}

					// check "which dmidecode"
					if (string.IsNullOrWhiteSpace(smbiosPath))
					{
						smbiosPath = _source.RunCommand("which dmidecode", true) ?? "";
						// Besides the which error texts, this variant also rejects output with
						// "sudo:" or the sudoers refusal, so a sudo message is never taken as a
						// path.
						if (smbiosPath.Contains(" dmidecode ") || smbiosPath.Contains("dmidecode:") || smbiosPath.ToLowerInvariant().Contains("not found") || smbiosPath.ToLowerInvariant().Contains("sudo:") || smbiosPath.Contains("not in the sudoers file"))
							smbiosPath = "";
					}
				}

				if (!string.IsNullOrWhiteSpace(smbiosPath))
				{
					// The path found through the Solaris search still carries the newline from
					// "which", so it is cleaned before being used as a command.
					smbiosPath = smbiosPath.Trim();
					string result = _source.RunCommand("which sudo", false);
					bool useSudo = false;
					// In Solaris we found that the which sudo command returned with exit code 126 instead of a 0 or 1. 
					// We just want to make sure that 'which sudo' gets the path of the sudo util .. otherwise it will ignore sudo which could cause subsequent errors
					if (!string.IsNullOrWhiteSpace(result) && result.Trim().EndsWith("/sudo"))
					{
						useSudo = true;
					}
					// Runs the tool with its probe argument and keeps only the text after the
					// first colon; with no colon IndexOf gives -1, start becomes 0 and the whole
					// output is kept. For "[sudo] password for admin: 3.3" this yields "3.3".
					arguments = _source.RunCommand(smbiosPath + arguments, useSudo);
					int start = arguments.IndexOf(':') + 1;
					arguments = arguments.Substring(start).Trim();
					// The probe output picks the outcome: each known sudo or shell failure records
					// an asset error or the not-installed flag and skips the table reads, and only
					// output matching none of these phrases leads to reading the SMBIOS tables.
					if (arguments.Contains("Sorry, try again"))
					{
						// For this error type ErrorText carries the user name of the source rather
						// than a message.
						r.AssetErrors.Add(new AssetError
						{
							Errortype = AssetErrorType.LinuxWrongSudoPassword,
							ErrorText = _source.UserName
						});
						Logging.LogDebug(LogSection.LogLinux.ToString(), asset, "Incorrect password: " + arguments);
					}
					else if (arguments.Contains(" have a tty to run "))
					{
						r.AssetErrors.Add(new AssetError
						{
							Errortype = AssetErrorType.LinuxTtyRequired,
							ErrorText = "http://www.vendor.example/kb/39/TTY-Required-error-during-linux-scanning.html"
						});
						Logging.LogDebug(LogSection.LogLinux.ToString(), asset, "TTY required: " + arguments);
					}
					else if (arguments.Contains("command not found"))
					{
						r.DmidecodeNotInstalled = true;
						Logging.LogDebug(LogSection.LogLinux.ToString(), asset, "Dmidecode not installed: " + arguments);
					}
					else if (arguments.Contains("not in the sudoers file"))
					{
						r.AssetErrors.Add(new AssetError
						{
							Errortype = AssetErrorType.LinuxNoSudoRights,
							ErrorText = _source.UserName
						});
						Logging.LogDebug(LogSection.LogLinux.ToString(), asset, "Not in sudoers file: " + arguments);
					}
					else
					{
						try
						{
							// The numbers are SMBIOS structure types: 0 BIOS, 1 system, 2
							// baseboard, 3 chassis, 4 processor, 5 memory controller, 6 memory
							// module, 17 memory device and 32 system boot. Single-instance types
							// fill a preset item in place; processors, memory modules and memory
							// devices can repeat, so the list overload splits the output with
							// dmiDecodeInfo.split and makes a fresh item per chunk.
							ScanBios(dmiDecodeInfo.BiosBiosInfo, 0, smbiosPath, useSudo);
							ScanBios(dmiDecodeInfo.SystemInfo, 1, smbiosPath, useSudo);
							ScanBios(dmiDecodeInfo.BaseBoardInfo, 2, smbiosPath, useSudo);
							ScanBios(dmiDecodeInfo.Enclosure, 3, smbiosPath, useSudo);
							dmiDecodeInfo.ProcessorInfo = ScanBios(dmiDecodeInfo.newProcessorInfo, dmiDecodeInfo.split, 4, smbiosPath, useSudo);
							ScanBios(dmiDecodeInfo.MemoryControllerInfo, 5, smbiosPath, useSudo);
							dmiDecodeInfo.MemoryModuleInfo = ScanBios(dmiDecodeInfo.newMemoryModuleInfo, dmiDecodeInfo.split, 6, smbiosPath, useSudo);
							dmiDecodeInfo.MemoryDeviceInfo = ScanBios(dmiDecodeInfo.newMemoryDeviceInfo, dmiDecodeInfo.split, 17, smbiosPath, useSudo);
							ScanBios(dmiDecodeInfo.BootStatus, 32, smbiosPath, useSudo);

							// Blanks every processor field whose value is numerically zero after
							// removing "0x" and spaces: "0x0000" becomes "0000", parses as 0 and
							// is cleared, while "0x1F" does not parse as an int and is kept. A
							// zero ID thereby becomes empty and is dropped by the ID test below.
							foreach (SMBiosItem item in dmiDecodeInfo.ProcessorInfo)
							{
								foreach (KeyValuePair<string, Ralvorix.Scanning.Linux.Model.SMBiosField> kvp in item)
								{
									string value = kvp.Value.Value.Trim().Replace("0x", "").Replace(" ", "");
									int asInt;
									if (int.TryParse(value, out asInt) && asInt == 0)
										kvp.Value.Value = "";
								}
							}

							// determine CPU stuff
							if (r.SystemInfo != null)
							{
								// Counts only processors with a non-empty ID whose Status does not
								// mention disabled or unpopulated, so empty sockets are left out.
								List<SMBiosItem> processors = new List<SMBiosItem>();
								foreach (SMBiosItem processor in dmiDecodeInfo.ProcessorInfo)
								{
									if (string.IsNullOrWhiteSpace(processor["ID"].Value))
										continue;

									String procStatus = processor["Status"].Value;
									if (!string.IsNullOrWhiteSpace(procStatus)
											&& (procStatus.ToLowerInvariant().Contains("disabled")
											|| procStatus.ToLowerInvariant().Contains("unpopulated")))
										continue;

									processors.Add(processor);
								}

								// The SMBIOS count replaces CpuCount only when more than one
								// usable processor remains; with zero or one, the values from
								// ScanSystemInfo stay. A missing CPU name becomes Manufacturer and
								// MaxSpeed joined by " @ ".
								if (processors.Count > 1)
								{
									if (string.IsNullOrWhiteSpace(r.SystemInfo.CpuName) && !string.IsNullOrWhiteSpace(processors[0]["Manufacturer"].Value))
									{
										r.SystemInfo.CpuName = processors[0]["Manufacturer"].Value + " @ " + processors[0]["MaxSpeed"].Value;
									}
									r.SystemInfo.CpuCount = processors.Count;
								}
							}
							// SmBiosInfo is set only when every table read above finished without
							// an exception; otherwise it stays unset and the firmware step below
							// may create an empty one.
							r.SmBiosInfo = dmiDecodeInfo;
						}
						catch (Exception e)
						{
							Logging.LogToFile(asset, e, "Linux SMBios scan");
						}
					}
				}
				else
				{
					// Reached when none of the four lookups produced a tool path.
					r.DmidecodeNotInstalled = true;
				}

				// Copies the firmware version found by ScanSystemInfo into the BIOS Version field
				// when SMBIOS gave none, creating an empty DmiDecodeInfo first if the SMBIOS step
				// left SmBiosInfo unset.
				if (r.SystemInfo != null && !string.IsNullOrWhiteSpace(r.SystemInfo.Firmware))
				{
					if (r.SmBiosInfo == null)
						r.SmBiosInfo = new DmiDecodeInfo();

					if (string.IsNullOrWhiteSpace(r.SmBiosInfo.BiosBiosInfo["Version"].Value))
						r.SmBiosInfo.BiosBiosInfo["Version"].Value = r.SystemInfo.Firmware;
				}

			}
			catch (Exception e)
			{
				Logging.LogToFile(asset, e, "Linux main scan");
			}

			return r;
		}

		/// <summary>
		/// This method scans the hard disks from Linux device.
		/// </summary>
		public List<LinuxHardDisk> ScanHardDisksInfo(IAsset asset, string logSection)
		{
			// Holds one LinuxHardDisk per df row; it stays empty when every df variant failed or
			// an exception was logged.
			List<LinuxHardDisk> result = new List<LinuxHardDisk>();
			try
			{
				List<string> disksSplit = new List<string>();
				// ErrorCheck turns error output into "", which SplitDiskList reduces to an empty
				// list after removing the header entry, so Count <= 0 sends the scan on to the
				// next df variant.
				string disks = ErrorCheck(_source.RunCommand("df -k", false));
				Logging.LogDebug(logSection, asset, "df -k output: " + disks);
				disksSplit = SplitDiskList(disks);

				// If the "-k" flag is not supported try "-Pk"
				if (disksSplit.Any(s => s.Contains("Usage: df")) || disksSplit.Count <= 0)
				{
					disks = ErrorCheck(_source.RunCommand("df -Pk", false));
					Logging.LogDebug(logSection, asset, "df -Pk output: " + disks);
					disksSplit = SplitDiskList(disks);
				}

				// If the "-Pk" flag is not supported try "-h"
				if (disksSplit.Any(s => s.Contains("Usage: df")) || disksSplit.Count <= 0)
				{
					disks = ErrorCheck(_source.RunCommand("df -h", false));
					Logging.LogDebug(logSection, asset, "df -h output: " + disks);
					disksSplit = SplitDiskList(disks);
				}

				// If the "-h" flag is not supported try "bdf"
				if (disksSplit.Any(s => s.Contains("df: ")) || disksSplit.Count <= 0)
				{
					disks = ErrorCheck(_source.RunCommand("bdf", false));
					Logging.LogDebug(logSection, asset, "bdf output: " + disks);
					disksSplit = SplitDiskList(disks);
				}

				// switcharoo marks a row that had no "% " and is kept in lastLine; df wraps a long
				// filesystem name onto its own line, and the following row then holds only the
				// numbers.
				bool switcharoo = false;
				string lastLine = "";
				foreach (string line in disksSplit)
				{
					Logging.LogDebug(logSection, asset, "processing line: " + line);
					LinuxHardDisk disk = new LinuxHardDisk();

					// Rows are parsed from the right with the "% " after the use percentage as
					// anchor; everything after it is the mount point. For "/dev/sda1 102400 51200
					// 51200 50% /" this gives mount "/", percentage "50%", available "51200", used
					// "51200", size "102400" and filesystem "/dev/sda1".
					int percIndex = line.IndexOf("% ", System.StringComparison.Ordinal);

					if (percIndex == -1)
					{
						Logging.LogDebug(logSection, asset, "detected split line");
						switcharoo = true;
						lastLine = line;
						continue;
					}

					disk.MountedOn = line.Substring(percIndex + 2).Trim();

					string columns = line.Remove(percIndex + 1);
					disk.Percentage = columns.Substring(columns.LastIndexOf(' ')).Trim();
					columns = columns.Remove(columns.LastIndexOf(' ')).Trim();
					disk.Available = columns.Substring(columns.LastIndexOf(' ')).Trim();
					columns = columns.Remove(columns.LastIndexOf(' ')).Trim();
					disk.Used = columns.Substring(columns.LastIndexOf(' ')).Trim();
					columns = columns.Remove(columns.LastIndexOf(' ')).Trim();

					// For a wrapped row such as "/dev/mapper/vg-root" followed by "  102400 51200
					// 51200 50% /", only "102400" is left after three peels, so it is the whole
					// size and the filesystem comes from the remembered line.
					if (switcharoo)
					{
						switcharoo = false;
						disk.Size = columns;
						disk.Filesystem = lastLine;
						lastLine = "";
					}
					else
					{
						disk.Size = columns.Substring(columns.LastIndexOf(' ')).Trim();
						columns = columns.Remove(columns.LastIndexOf(' ')).Trim();
						disk.Filesystem = columns;
					}

					Logging.LogDebug(logSection, asset, "detected disk: " + disk.Filesystem);
					result.Add(disk);
				}
			}
			catch (Exception e)
			{
				Logging.LogToFile(e, "Linux Harddisks");
			}

			return result;
		}

		//Only works with HAL
		/// <summary>
		/// This method scans the optical drives from Linux device.
		/// </summary>
		public List<LinuxOpticalDrive> ScanOpticalDrivesInfo()
		{
			try
			{
				string checkHal = _source.RunCommand("type hal-find-by-property >/dev/null 2>&1 && echo \"found\" || echo \"not found\"", false).TrimEnd('\n');

				// Returns null, not an empty list, when the HAL tools are missing, when no cdrom
				// device is listed or when a command throws. The type check passes only when its
				// output begins with "found" and nowhere says "not found".
				if (checkHal.StartsWith("found") && !checkHal.Contains("not found"))
				{
					string drives = ErrorCheck(_source.RunCommand("hal-find-by-property --key storage.drive_type --string cdrom 2>/dev/null", false));

					if (drives != "")
					{
						string[] api = drives.Split('\n');
						List<string> search = api.ToList();

						//Remove empty results
						search.RemoveAll(p => p.Length == 0);

						List<LinuxOpticalDrive> rl = new List<LinuxOpticalDrive>();

						// Each UDI is quoted with ShellQuote before it goes into a
						// hal-get-property command, and five properties are read per drive.
						foreach (string udi in search)
						{
							LinuxOpticalDrive r = new LinuxOpticalDrive();
							r.Vendor = ErrorCheck(_source.RunCommand("hal-get-property --udi " + ShellQuote(udi) + " --key storage.vendor", false).TrimEnd('\n'));
							r.Path = ErrorCheck(_source.RunCommand("hal-get-property --udi " + ShellQuote(udi) + " --key block.device", false).TrimEnd('\n'));
							r.Product = ErrorCheck(_source.RunCommand("hal-get-property --udi " + ShellQuote(udi) + " --key storage.model", false).TrimEnd('\n'));
							r.Bus = ErrorCheck(_source.RunCommand("hal-get-property --udi " + ShellQuote(udi) + " --key storage.bus", false).TrimEnd('\n'));
							r.Mount = ErrorCheck(_source.RunCommand("hal-get-property --udi " + ShellQuote(udi) + " --key linux.fstab.mountpoint", false).TrimEnd('\n'));
							rl.Add(r);
						}
						return rl;
					}
				}
			}
			catch (Exception e)
			{
				Logging.LogToFile(e, "Linux Optical Drives");
			}
			return null;
		}

		//Only works with HAL
		/// <summary>
		/// This method scans the volumes from Linux device.
		/// </summary>
		public List<LinuxVolume> ScanVolumesInfo()
		{
			try
			{
				string checkHal = _source.RunCommand("type hal-find-by-property >/dev/null 2>&1 && echo \"found\" || echo \"not found\"", false).TrimEnd('\n');

				if (checkHal.StartsWith("found") && !checkHal.Contains("not found"))
				{
					string volumes = ErrorCheck(_source.RunCommand("hal-find-by-property --key info.category --string volume 2>/dev/null", false));

					if (volumes != "")
					{
						string[] api = volumes.Split('\n');
						List<string> search = api.ToList();

						//Remove empty results
						search.RemoveAll(p => p.Length == 0);

						List<LinuxVolume> rl = new List<LinuxVolume>();

						foreach (string udi in search)
						{
							LinuxVolume r = new LinuxVolume();
							r.Type = ErrorCheck(_source.RunCommand("hal-get-property --udi " + ShellQuote(udi) + " --key volume.fstype", false).TrimEnd('\n'));
							try
							{
								// HAL gives volume.size in bytes; dividing twice by 1024 yields
								// MiB, so 1073741824 becomes "1024". A value that does not parse
								// is logged and leaves Size unset without dropping the volume.
								r.Size = (Convert.ToDouble(ErrorCheck(_source.RunCommand("hal-get-property --udi " + ShellQuote(udi) + " --key volume.size", false))) / 1024.0 / 1024.0).ToString();
							}
							catch (Exception e)
							{
								Logging.LogToFile(e);
							}
							r.Mounted = ErrorCheck(_source.RunCommand("hal-get-property --udi " + ShellQuote(udi) + " --key volume.is_mounted", false).TrimEnd('\n'));
							r.Path = ErrorCheck(_source.RunCommand("hal-get-property --udi " + ShellQuote(udi) + " --key block.device", false).TrimEnd('\n'));

							// Only volumes whose is_mounted value is exactly "true" get a mount
							// point; for all others the device path is cleared.
							if (r.Mounted == "true")
								r.MountPoint = ErrorCheck(_source.RunCommand("hal-get-property --udi " + ShellQuote(udi) + " --key volume.mount_point", false).TrimEnd('\n'));
							else
								r.Path = "";

							r.label = ErrorCheck(_source.RunCommand("hal-get-property --udi " + ShellQuote(udi) + " --key volume.label", false).TrimEnd('\n'));
							rl.Add(r);
						}
						return rl;
					}
				}
			}
			catch (Exception e)
			{
				Logging.LogToFile(e, "Linux Volumes");
			}

			return null;
		}

		//Only works with HAL
		/// <summary>
		/// This method scans the sound cards from Linux device.
		/// </summary>
		public List<LinuxSoundCard> ScanSoundCardsInfo()
		{
			try
			{
				string checkHal = _source.RunCommand("type hal-find-by-property >/dev/null 2>&1 && echo \"found\" || echo \"not found\"", false).TrimEnd('\n');

				if (checkHal.StartsWith("found") && !checkHal.Contains("not found"))
				{
					string cards = ErrorCheck(_source.RunCommand("hal-find-by-property --key linux.subsystem --string sound 2>/dev/null", false));

					if (cards != "")
					{
						string[] api = cards.Split('\n');

						List<string> search = api.ToList();

						//Remove empty results
						search.RemoveAll(p => p.Length == 0);

						List<LinuxSoundCard> rl = new List<LinuxSoundCard>();

						foreach (string udi in search)
						{
							LinuxSoundCard r = new LinuxSoundCard();
							// Product and vendor are read from the device named by info.parent,
							// not from the sound UDI itself.
							string parent = ErrorCheck(_source.RunCommand("hal-get-property --udi " + ShellQuote(udi) + " --key info.parent", false).TrimEnd('\n'));
							r.Parent = parent;
							r.Card = ErrorCheck(_source.RunCommand("hal-get-property --udi " + ShellQuote(parent) + " --key info.product", false).TrimEnd('\n'));
							r.Vendor = ErrorCheck(_source.RunCommand("hal-get-property --udi " + ShellQuote(parent) + " --key info.vendor", false).TrimEnd('\n'));
							rl.Add(r);
						}
						return rl;
					}
				}
			}
			catch (Exception e)
			{
				Logging.LogToFile(e, "Linux Sound Cards");
			}

			return null;
		}

		#region Helper Methods

		/// <summary>
		/// Quotes a value so that it is passed to the remote shell as a single literal argument.
		/// </summary>
		/// <param name="value">The value to quote.</param>
		private static string ShellQuote(string value)
		{
			// Wraps the value in single quotes and replaces each embedded quote with '\'' (close,
			// escaped quote, reopen), so ab'c becomes 'ab'\''c'; null becomes ''.
			return "'" + (value ?? "").Replace("'", "'\\''") + "'";
		}

		/// <summary>
		/// Splits the output of df into lines and removes the header line.
		/// </summary>
		/// <param name="disks">The string to be split.</param>
		private static List<string> SplitDiskList(string disks)
		{
			// Lines containing both "df:" and "permission denied" are dropped, the first entry is
			// removed as the column header, and Remove("") drops only the first empty entry,
			// usually the one after the final newline. Empty input splits into [""] and so ends as
			// an empty list.
			List<string> disksSplit = disks.Split('\n').ToList();
			disksSplit = disksSplit.Where(s => !s.ToLowerInvariant().Contains("df:") || !s.ToLowerInvariant().Contains("permission denied")).ToList();
			disksSplit.RemoveAt(0);
			disksSplit.Remove("");
			return disksSplit;
		}

		/// <summary>
		/// This method is used to scan the MAC address of the Linux device.
		/// </summary>
		private string ScanMacAddress(IAsset asset)
		{
			// Tries four commands in turn and returns the first MAC-shaped token; returns "" when
			// all fail or an exception is logged.
			string mac = "";
			Logging.LogDebug(LogSection.LogLinuxNetwork.ToString(), asset, "Scanning MAC address");

			try
			{
				// grep -o prints only the matched MAC text, one per line, so the first non-blank
				// line is returned unchanged.
				string macaddresses = ErrorCheck(_source.RunCommand("/sbin/ifconfig -a | grep -o -E '([[:xdigit:]]{1,2}:){5}[[:xdigit:]]{1,2}'", false));
				Logging.LogDebug(LogSection.LogLinuxNetwork.ToString(), asset, "Mac1: " + macaddresses);
				string[] strMac = macaddresses.Split('\n');
				foreach (string strMacAddress in strMac)
				{
					if (!string.IsNullOrWhiteSpace(strMacAddress))
					{
						mac = strMacAddress;
						return mac;
					}
				}

				// Without -o grep returns whole lines, so the output is split on spaces, tabs and
				// newlines and each token is tested against a full MAC pattern that allows dots or
				// colons between one- or two-digit hex groups.
				macaddresses = ErrorCheck(_source.RunCommand("/sbin/ifconfig -a | grep -E '([[:xdigit:]]{1,2}:){5}[[:xdigit:]]{1,2}'", false));
				Logging.LogDebug(LogSection.LogLinuxNetwork.ToString(), asset, "Mac2: " + macaddresses);
				strMac = macaddresses.Split(new char[] { ' ', '\t', '\n' });
				foreach (string strMacAddress in strMac)
				{
					if (Regex.IsMatch(strMacAddress.Trim(), @"^([0-9a-fA-F]{1,2}[\.:]){5}[0-9a-fA-F]{1,2}$"))
					{
						mac = strMacAddress.Trim();
						return mac;
					}
				}

				// netstat -ia output is scanned the same way when neither ifconfig run gave a
				// match.
				macaddresses = ErrorCheck(_source.RunCommand("netstat -ia | grep -E '([[:xdigit:]]{1,2}[\\.:]){5}[[:xdigit:]]{1,2}'", false));//egrep
				Logging.LogDebug(LogSection.LogLinuxNetwork.ToString(), asset, "Mac3: " + macaddresses);
				strMac = macaddresses.Split(new char[] { ' ', '\t', '\n' });
				macaddresses = "";
				foreach (string strMacAddress in strMac)
				{
					if (Regex.IsMatch(strMacAddress.Trim(), @"^([0-9a-fA-F]{1,2}[\.:]){5}[0-9a-fA-F]{1,2}$"))
					{
						mac = strMacAddress.Trim();
						return mac;
					}
				}

				// Last resort asks the ARP table for the asset's own address.
				macaddresses = ErrorCheck(_source.RunCommand("/usr/sbin/arp " + ShellQuote(asset.IpAddress), false));
				Logging.LogSection(LogSection.LogLinuxNetwork.ToString(), "Mac4: " + macaddresses);
				strMac = macaddresses.Split(new char[] { ' ', '\t', '\n' });
				foreach (string strMacAddress in strMac)
				{
					if (Regex.IsMatch(strMacAddress.Trim(), @"^([0-9a-fA-F]{1,2}[\.:]){5}[0-9a-fA-F]{1,2}$"))
					{
						mac = strMacAddress.Trim();
						return mac;
					}
				}
			}
			catch (Exception e)
			{
				Logging.LogToFile(e, "Linux Mac Address");
			}

			return mac;
		}

		/// <summary>
		/// This method is used to scan system info of the Linux device.
		/// </summary>
		private LinuxSystemInfo ScanSystemInfo()
		{
			// Fills the object through a long chain of fallbacks: each later probe runs only while
			// the fields it can supply are still blank, so the first source that answers wins.
			// Sources come roughly in this order: uname, release files, HAL, xl info, an HTTP
			// query, /proc/meminfo, /proc/cpuinfo, sysctl, prtconf, psrinfo, prtdiag, eeprom,
			// uname -X, machinfo and lshal. An exception stops the chain, but fields already set
			// are returned.
			LinuxSystemInfo linuxSystemInfo = new LinuxSystemInfo();
			try
			{
				Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "Start Linux system info scanning");

				linuxSystemInfo.NetworkNodeHostname = ErrorCheck(_source.RunCommand("uname -n", false).TrimEnd('\n'));
				linuxSystemInfo.KernelName = ErrorCheck(_source.RunCommand("uname -s", false).TrimEnd('\n'));
				linuxSystemInfo.KernelRelease = ErrorCheck(_source.RunCommand("uname -r", false).TrimEnd('\n'));
				linuxSystemInfo.KernelVersion = ErrorCheck(_source.RunCommand("uname -v", false).TrimEnd('\n'));
				linuxSystemInfo.MachineHardwareName = ErrorCheck(_source.RunCommand("uname -m", false).TrimEnd('\n'));
				linuxSystemInfo.ProcessorType = ErrorCheck(_source.RunCommand("uname -p", false).TrimEnd('\n'));
				// An answer starting with "uname" is taken as the command's own error message and
				// cleared; the -i and -o answers below follow the same rule.
				if (linuxSystemInfo.ProcessorType.StartsWith("uname"))
				{
					linuxSystemInfo.ProcessorType = "";
				}
				linuxSystemInfo.HardwarePlatform = ErrorCheck(_source.RunCommand("uname -i", false).TrimEnd('\n'));
				if (linuxSystemInfo.HardwarePlatform.StartsWith("uname"))
				{
					linuxSystemInfo.HardwarePlatform = "";
				}
				linuxSystemInfo.OperatingSystem = ErrorCheck(_source.RunCommand("uname -o", false).TrimEnd('\n'));
				if (linuxSystemInfo.OperatingSystem.StartsWith("uname"))
				{
					linuxSystemInfo.OperatingSystem = "";
				}

				Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "NetworkNodeHostname: " + linuxSystemInfo.NetworkNodeHostname);
				Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "KernelName: " + linuxSystemInfo.KernelName);
				Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "KernelRelease: " + linuxSystemInfo.KernelRelease);
				Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "KernelVersion: " + linuxSystemInfo.KernelVersion);
				Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "MachineHardwareName: " + linuxSystemInfo.MachineHardwareName);
				Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "ProcessorType :" + linuxSystemInfo.ProcessorType);
				Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "HardwarePlatform: " + linuxSystemInfo.HardwarePlatform);
				Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "OperatingSystem: " + linuxSystemInfo.OperatingSystem);

				// The glob reads every release file at once, and keys are then looked up across
				// all of their lines.
				string release = ErrorCheck(_source.RunCommand("cat /etc/*release", false));
				Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "release: " + release);

				string[] api = release.Split('\n');
				// OSRelease is taken from DISTRIB_DESCRIPTION, then PRETTY_NAME, then the first
				// non-blank line without '=', then any non-blank line; surrounding double quotes
				// are trimmed from the key values.
				linuxSystemInfo.OSRelease = api.FindValue("DISTRIB_DESCRIPTION", '=').Trim('"');

				if (string.IsNullOrWhiteSpace(linuxSystemInfo.OSRelease))
				{
					linuxSystemInfo.OSRelease = api.FindValue("PRETTY_NAME", '=').Trim('"');
				}

				if (string.IsNullOrWhiteSpace(linuxSystemInfo.OSRelease))
				{
					linuxSystemInfo.OSRelease = api.FirstOrDefault(s => !string.IsNullOrWhiteSpace(s) && !s.Contains("="));
				}

				if (string.IsNullOrWhiteSpace(linuxSystemInfo.OSRelease))
				{
					linuxSystemInfo.OSRelease = api.FirstOrDefault(s => !string.IsNullOrWhiteSpace(s));
				}

				// Glob or shell errors such as "no match" or "cannot open" count as no release,
				// and the operating system name from uname -o is used instead.
				if (string.IsNullOrWhiteSpace(linuxSystemInfo.OSRelease) || linuxSystemInfo.OSRelease.ToLowerInvariant().Contains("no match") || linuxSystemInfo.OSRelease.ToLowerInvariant().Contains("cannot open"))
				{
					linuxSystemInfo.OSRelease = linuxSystemInfo.OperatingSystem;
				}

				if (string.IsNullOrWhiteSpace(linuxSystemInfo.OSRelease))
				{
					// IBM AIX
					string aixversion = ErrorCheck(_source.RunCommand("oslevel -r 2> /dev/null", false)).Trim();
					if (!string.IsNullOrWhiteSpace(aixversion))
					{
						linuxSystemInfo.OSRelease = "AIX " + aixversion;
					}
				}

				// When every source failed, the kernel name from uname -s is the last fallback.
				if (string.IsNullOrWhiteSpace(linuxSystemInfo.OSRelease))
				{
					linuxSystemInfo.OSRelease = linuxSystemInfo.KernelName;
				}

				Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "OSRelease: " + linuxSystemInfo.OSRelease);

				string checkHal = _source.RunCommand("type hal-find-by-property >/dev/null 2>&1 && echo \"found\" || echo \"not found\"", false).TrimEnd('\n');

				if (checkHal.StartsWith("found") && !checkHal.Contains("not found"))
				{
					string pc = ErrorCheck(_source.RunCommand("hal-find-by-property --key info.product --string Computer 2> /dev/null", false));

					if (pc != "")
					{
						// Drops the final character, which for single-line output is the newline
						// after the UDI, before the UDI is quoted into the next commands.
						pc = pc.Remove(pc.Length - 1);
						if (string.IsNullOrWhiteSpace(linuxSystemInfo.PCManufacturer))
						{
							linuxSystemInfo.PCManufacturer = ErrorCheck(_source.RunCommand("hal-get-property --udi " + ShellQuote(pc) + " --key system.vendor", false).TrimEnd('\n'));
						}
						if (string.IsNullOrWhiteSpace(linuxSystemInfo.Model))
						{
							linuxSystemInfo.Model = ErrorCheck(_source.RunCommand("hal-get-property --udi " + ShellQuote(pc) + " --key system.product", false).TrimEnd('\n'));
						}
						if (string.IsNullOrWhiteSpace(linuxSystemInfo.Serial))
						{
							linuxSystemInfo.Serial = ErrorCheck(_source.RunCommand("hal-get-property --udi " + ShellQuote(pc) + " --key smbios.system.serial", false).TrimEnd('\n'));
						}

						Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "PCManufacturer: " + linuxSystemInfo.PCManufacturer);
						Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "Model: " + linuxSystemInfo.Model);
						Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "Serial: " + linuxSystemInfo.Serial);
					}
					else
					{
						Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "pc was empty");
					}
				}
				else
				{
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "Did not find Hal");
				}

				// xl info's total_memory is stored with " mb" appended; output mentioning "no such
				// file" is ignored.
				string res = ErrorCheck(_source.RunCommand("xl info", false));
				Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), res);

				if (!string.IsNullOrWhiteSpace(res) && !res.ToLowerInvariant().Contains("no such file"))
				{
					string[] rInfo = res.Split('\n');
					List<string> xl = rInfo.ToList();
					linuxSystemInfo.TotalMemory = xl.FindValue("total_memory", ':');

					if (!string.IsNullOrWhiteSpace(linuxSystemInfo.TotalMemory))
					{
						linuxSystemInfo.TotalMemory += " mb";
					}
				}
				Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "TotalMemory: " + linuxSystemInfo.TotalMemory);

				if (string.IsNullOrWhiteSpace(linuxSystemInfo.TotalMemory))
				{
					//Request the memory value from the XenServer host via a http request
					if (!string.IsNullOrEmpty(_source.ServerName) && !string.IsNullOrWhiteSpace(_source.Sudo))
					{
						try
						{
							string memory = "";
							// Queries the host_rrd endpoint on ServerName over HTTP with UserName
							// and the Sudo value as credentials; any failure, including a parse
							// error, is logged and the local fallbacks below still run.
							string xensource = "http://" + _source.ServerName + "/host_rrd";

							System.Net.WebClient client = new System.Net.WebClient();
							client.Credentials = new NetworkCredential(_source.UserName, _source.Sudo);
							string output = client.DownloadString(xensource);

							XmlDocument xmldoc = new XmlDocument();
							// With XmlResolver set to null, LoadXml does not resolve external DTDs
							// or entities referenced by the downloaded document.
							xmldoc.XmlResolver = null;
							xmldoc.LoadXml(output);

							// Walks the root's children for a ds element that contains a child
							// whose text is memory_total_kib, then takes the text of the later
							// last_ds child inside that same element.
							int i = 0;
							int j = 0;
							bool freememoryfound = false;
							bool stoploop = false;
							while (!freememoryfound && (i < xmldoc.DocumentElement.ChildNodes.Count))
							{
								XmlNode node = xmldoc.DocumentElement.ChildNodes[i];
								if (node.Name == "ds")
								{
									j = 0;
									while (!stoploop && (j < node.ChildNodes.Count))
									{
										XmlNode c = node.ChildNodes[j];
										if (!freememoryfound && c.InnerText == "memory_total_kib")
										{
											freememoryfound = true;
										}
										else if (freememoryfound && c.Name == "last_ds")
										{
											memory = c.InnerText;
											stoploop = true;
										}
										j++;
									}
								}
								i++;
							}

							if (!string.IsNullOrEmpty(memory))
							{
								// The value is in KiB and is divided by 1000 and floored, so
								// "16777216" gives 16777.216 and then "16777 MB".
								Decimal totalmemory = Decimal.Parse(memory) / 1000;
								linuxSystemInfo.TotalMemory = Decimal.Floor(totalmemory).ToString() + " MB";
							}
						}
						catch (Exception)
						{
							Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "Memory could not be parsed from http.");
						}
					}

					if (string.IsNullOrWhiteSpace(linuxSystemInfo.TotalMemory))
					{
						// MemTotal from /proc/meminfo is stored as found, in whatever unit the
						// file shows.
						res = ErrorCheck(_source.RunCommand("cat /proc/meminfo", false));
						Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), res);
						if (!string.IsNullOrWhiteSpace(res) && !res.ToLowerInvariant().Contains("no such file"))
						{
							string[] splitMem = res.Split('\n');
							List<string> meminfo = splitMem.ToList();
							linuxSystemInfo.TotalMemory = meminfo.FindValue("MemTotal", ':');
						}
					}
				}

				Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "TotalMemory: " + linuxSystemInfo.TotalMemory);

				string cpuinfo = _source.RunCommand("cat /proc/cpuinfo", false);
				Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), cpuinfo);

				if (!string.IsNullOrWhiteSpace(cpuinfo) && !cpuinfo.ToLowerInvariant().Contains("no such file") || cpuinfo.ToLowerInvariant().Contains("cannot open"))
				{
					// Counts the blank-line separated processor blocks minus one for the empty
					// piece after the final blank line: two blocks each ending in "\n\n" split
					// into three pieces and give 2.
					linuxSystemInfo.CpuCount = System.Text.RegularExpressions.Regex.Split(cpuinfo, "\n\n").Count() - 1;
					// model name is tried first and processor name second, both cleaned with
					// RemoveJunk.
					linuxSystemInfo.CpuName = cpuinfo.Split('\n').FindValue("model name", ':').RemoveJunk();
					if (string.IsNullOrWhiteSpace(linuxSystemInfo.CpuName))
					{
						linuxSystemInfo.CpuName = cpuinfo.Split('\n').FindValue("processor name", ':').RemoveJunk();
					}
				}
				Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "CpuName: " + linuxSystemInfo.CpuName);

				if (string.IsNullOrWhiteSpace(linuxSystemInfo.TotalMemory))
				{
					// hw.physmem is in bytes and is divided by 1024, so 8589934592 becomes
					// "8388608 kB"; sysctl output with either ':' or '=' after the key is
					// accepted.
					res = ErrorCheck(_source.RunCommand("sysctl hw.physmem", false));
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), res);
					string sMemory = res.Split('\n').FindValue("hw.physmem", ':');
					if (string.IsNullOrWhiteSpace(sMemory))
					{
						sMemory = res.Split('\n').FindValue("hw.physmem", '=');
					}

					long memory;
					if (long.TryParse(sMemory, out memory))
					{
						linuxSystemInfo.TotalMemory = (memory / 1024).ToString() + " kB";
					}
				}
				Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "TotalMemory: " + linuxSystemInfo.TotalMemory);

				if (string.IsNullOrWhiteSpace(linuxSystemInfo.CpuName))
				{
					// hw.ncpu and hw.model are read in one call; the count changes only when it
					// parses as an int.
					res = ErrorCheck(_source.RunCommand("sysctl hw.ncpu hw.model", false));
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), res);
					string sCpucount = res.Split('\n').FindValue("hw.ncpu", ':');
					if (string.IsNullOrWhiteSpace(sCpucount))
					{
						sCpucount = res.Split('\n').FindValue("hw.ncpu", '=');
					}

					int iCpucount;
					if (int.TryParse(sCpucount, out iCpucount))
					{
						linuxSystemInfo.CpuCount = iCpucount;
					}
					linuxSystemInfo.CpuName = res.Split('\n').FindValue("hw.model", '=').RemoveJunk();
				}
				Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "CpuName: " + linuxSystemInfo.CpuName);

				if (string.IsNullOrWhiteSpace(linuxSystemInfo.TotalMemory) || string.IsNullOrWhiteSpace(linuxSystemInfo.CpuName))
				{
					// prtconf is run from the PATH first and by its full path only when the first
					// run gives nothing.
					res = ErrorCheck(_source.RunCommand("prtconf", false));
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), res);
					if (string.IsNullOrWhiteSpace(res))
					{
						res = ErrorCheck(_source.RunCommand("/usr/sbin/prtconf", false));
					}
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), res);
					string[] prtc = res.Split('\n');
					if (string.IsNullOrWhiteSpace(linuxSystemInfo.TotalMemory))
					{
						linuxSystemInfo.TotalMemory = prtc.FindValue("Memory Size", ':');
					}
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "TotalMemory: " + linuxSystemInfo.TotalMemory);

					if (string.IsNullOrWhiteSpace(linuxSystemInfo.CpuName))
					{
						// CPU details from prtconf are used only while CpuName is empty; Processor
						// Type alone, or "type @ clock" when a clock speed is present, becomes the
						// name.
						string procount = prtc.FindValue("Number Of Processors", ':');
						int procnt;
						if (int.TryParse(procount, out procnt))
						{
							linuxSystemInfo.CpuCount = procnt;
						}

						string procType = prtc.FindValue("Processor Type:", ':');
						string procClock = prtc.FindValue("Processor Clock Speed", ':');
						if (!string.IsNullOrWhiteSpace(procType))
						{
							if (string.IsNullOrWhiteSpace(procClock))
							{
								linuxSystemInfo.CpuName = procType.RemoveJunk();
							}
							else
							{
								linuxSystemInfo.CpuName = (procType + " @ " + procClock).RemoveJunk();
							}
						}
						else
						{
							// Without a processor type from prtconf, psrinfo -pv is tried from the
							// PATH and then by its full path.
							string prtdiag = ErrorCheck(_source.RunCommand("psrinfo -pv", false));
							Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), prtdiag);
							if (string.IsNullOrWhiteSpace(prtdiag))
							{
								prtdiag = ErrorCheck(_source.RunCommand("/usr/sbin/psrinfo -pv", false));
							}
							Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), prtdiag);

							// used in solaris to match processor info with clock info
							string processor = "";
							string clock = "";

							// parse multiple lines
							if (!string.IsNullOrEmpty(prtdiag))
							{
								// The trailing newline is removed so that the last array element
								// is the last real line, which is taken as the CPU description.
								if (prtdiag.EndsWith("\n"))
								{
									prtdiag = prtdiag.Substring(0, prtdiag.Length - 1);
								}

								// parse lines
								string[] lines = prtdiag.Split('\n');
								int nr = 0;

								foreach (string line in lines)
								{
									// find correct MHz clock info ignoring other "xx MHz"
									int ind = line.IndexOf("clock ");
									// The clock text starts after "clock " and loses the line's
									// last character, the closing parenthesis: "x86 (chipid 0x0
									// clock 2600 MHz)" gives "2600 MHz". A later clock line
									// overwrites an earlier one, and the clock is appended to the
									// last line unless that line already contains '@'.
									if (ind >= 0)
									{
										clock = line.Substring(ind + 6, line.Length - ind - 7);
										clock = clock.RemoveJunk();
									}

									// assume cpu is on last line
									if (nr == lines.Length - 1)
									{
										// sometimes the version information comes with the clock speed in the same string 
										// when this happens the @ gets added between the two so the clock matching is skipped
										linuxSystemInfo.CpuName = (!line.Contains("@") && !String.IsNullOrEmpty(clock)) ? line + " " + clock : line;
									}
									nr++;
								}
							}
						}
					}
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "CpuName: " + linuxSystemInfo.CpuName);

					if (string.IsNullOrWhiteSpace(linuxSystemInfo.Serial))
					{
						linuxSystemInfo.Serial = prtc.FindValue("Machine Serial Number", ':');
					}
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "Serial: " + linuxSystemInfo.Serial);

					if (string.IsNullOrWhiteSpace(linuxSystemInfo.Model))
					{
						linuxSystemInfo.Model = prtc.FindValue("System Model", ':');
					}
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "Model: " + linuxSystemInfo.Model);

					if (string.IsNullOrWhiteSpace(linuxSystemInfo.OperatingSystem))
					{
						linuxSystemInfo.Firmware = prtc.FindValue("Firmware Version", ':');
					}
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "Firmware: " + linuxSystemInfo.Firmware);
				}
				else
				{
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "TotalMemory & CpuName were both filled in");
				}

				string[] prtd;
				// prtdiag -v is consulted only while Serial or Model is still blank, first from
				// the PATH and then by full path.
				if (string.IsNullOrWhiteSpace(linuxSystemInfo.Serial) || string.IsNullOrWhiteSpace(linuxSystemInfo.Model))
				{
					res = ErrorCheck(_source.RunCommand("prtdiag -v", false));
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), res);
					if (string.IsNullOrWhiteSpace(res))
					{
						res = ErrorCheck(_source.RunCommand("/usr/sbin/prtdiag -v", false));
					}
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), res);
					prtd = System.Text.RegularExpressions.Regex.Split(res, "\n");

					if (string.IsNullOrWhiteSpace(linuxSystemInfo.Model))
					{
						linuxSystemInfo.Model = prtd.FindValue("System Configuration:", ':').Trim();
					}
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "Model: " + linuxSystemInfo.Model);

					// Determine the serial number
					if (string.IsNullOrEmpty(linuxSystemInfo.Serial))
					{
						// search for ChassisSerialNumber
						string serialnrLineSearch = "ChassisSerialNumber";
						int serialnoSearchLen = serialnrLineSearch.Length;
						// The eeprom line is stripped of " cr" and double quotes, and the serial
						// is the text after the ChassisSerialNumber key, cleaned with RemoveJunk.
						string res3 = ErrorCheck(_source.RunCommand("/usr/sbin/eeprom | grep -i ChassisSerialNumber", false));

						//check for unwanted parameter values from executed command
						res3 = res3.Replace(" cr", "").Replace("\"", "").RemoveJunk();

						//Find the index of the field we are looking for (-1 if not found)
						int serialnoIndex = res3.IndexOf(serialnrLineSearch);

						//make sure that it the results have been found
						if (!String.IsNullOrEmpty(res3) && (serialnoIndex > 0))
						{
							serialnoIndex = serialnoIndex + serialnoSearchLen;
							string serialnoString = res3.Substring(serialnoIndex, res3.Length - serialnoIndex);
							if (!String.IsNullOrEmpty(serialnoString))
							{
								linuxSystemInfo.Serial = serialnoString.RemoveJunk();
							}
						}
					}

					// Search for Serial in generic format
					if (string.IsNullOrWhiteSpace(linuxSystemInfo.Serial))
					{
						// Generic prtdiag layout: after the first line containing "serial number",
						// lines made only of '-' are skipped and the next non-blank line is the
						// serial; a blank line ends the search. "Chassis Serial Number",
						// "---------------------", "ABC123" gives "ABC123".
						for (int i = 0; i < prtd.Count(); i++)
						{
							string lower = prtd[i].Trim().ToLowerInvariant();
							if (lower.Contains("serial number"))
							{
								for (i++; i < prtd.Count(); i++)
								{
									string sectionHeaderUnderlinecheck = prtd[i].Trim().ToLowerInvariant();
									if (string.IsNullOrWhiteSpace(sectionHeaderUnderlinecheck))
									{
										break;
									}
									if (!sectionHeaderUnderlinecheck.All(c => c.Equals('-')))
									{
										linuxSystemInfo.Serial = prtd[i].Trim();
										break;
									}
								}
								break;
							}
						}
					}
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "Serial: " + linuxSystemInfo.Serial);
				}
				else
				{
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "Serial & Model were both filled in");
				}

				// needed for Solaris 5.11
				if (string.IsNullOrWhiteSpace(linuxSystemInfo.Serial) || linuxSystemInfo.CpuCount <= 0)
				{
					// uname -X prints Key = Value lines; a Serial containing "unknown" is ignored
					// and NumCPU is used only when it parses to a positive number and no count is
					// known yet.
					res = ErrorCheck(_source.RunCommand("uname -X", false));
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), res);
					prtd = System.Text.RegularExpressions.Regex.Split(res, "\n");
					string serial = prtd.FindValue("Serial", '=').Trim();
					if (string.IsNullOrWhiteSpace(linuxSystemInfo.Serial) && !serial.ToLowerInvariant().Contains("unknown"))
					{
						linuxSystemInfo.Serial = serial;
					}

					int cpu;
					if (linuxSystemInfo.CpuCount <= 0 && int.TryParse(prtd.FindValue("NumCPU", '=').Trim(), out cpu) && cpu > 0)
					{
						linuxSystemInfo.CpuCount = cpu;
					}
				}
				else
				{
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "Serial is filled in & CpuCount > 0");
				}

				Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "Serial: " + linuxSystemInfo.Serial);
				Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "CpuCount: " + linuxSystemInfo.CpuCount);

				if (string.IsNullOrWhiteSpace(linuxSystemInfo.TotalMemory) || string.IsNullOrWhiteSpace(linuxSystemInfo.CpuName))
				{
					// machinfo output is read twice: first as blank-line separated blocks for the
					// "CPU info" block, then as single lines for the remaining keys.
					string machineinfo = _source.RunCommand("/usr/contrib/bin/machinfo", false);
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), machineinfo);
					prtd = System.Text.RegularExpressions.Regex.Split(machineinfo, "\n\n");

					if (string.IsNullOrWhiteSpace(linuxSystemInfo.CpuName))
					{
						// A leading number in the CPU info value is taken as the count and cut
						// from the name, so "2 processors (1.6 GHz)" gives count 2 and name
						// "processors (1.6 GHz)".
						linuxSystemInfo.CpuName = prtd.FindValue("CPU info", ':').Trim();
						string[] procInfo = linuxSystemInfo.CpuName.Split(new char[] { ' ', '\t' });

						// first element should be the cpu count
						if (procInfo.Length != 0)
						{
							int cpu;
							if (int.TryParse(procInfo[0], out cpu))
							{
								linuxSystemInfo.CpuCount = cpu;
								linuxSystemInfo.CpuName = linuxSystemInfo.CpuName.Substring(procInfo[0].Length).Trim();
							}
						}
					}
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "CpuName: " + linuxSystemInfo.CpuName);

					prtd = machineinfo.Split('\n');

					if (string.IsNullOrWhiteSpace(linuxSystemInfo.CpuName))
					{
						// A leading number on the processor model value is also stripped from the
						// name, but here CpuCount is left unchanged.
						linuxSystemInfo.CpuName = prtd.FindValue("processor model", ':').Trim();
						string[] procInfo = linuxSystemInfo.CpuName.Split(new char[] { ' ', '\t' });
						int cpu;
						if (int.TryParse(procInfo[0], out cpu))
						{
							linuxSystemInfo.CpuName = linuxSystemInfo.CpuName.Substring(procInfo[0].Length).Trim();
						}
					}
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "CpuName: " + linuxSystemInfo.CpuName);

					if (linuxSystemInfo.CpuCount <= 0)
					{
						int cpus;
						if (int.TryParse(prtd.FindValue("Number of CPUs", '=').Trim(), out cpus))
						{
							linuxSystemInfo.CpuCount = cpus;
						}
					}
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "CpuName: " + linuxSystemInfo.CpuName);

					if (string.IsNullOrWhiteSpace(linuxSystemInfo.TotalMemory))
					{
						// Everything from the first '(' on is removed, so "8179 MB (7.99 GB)"
						// becomes "8179 MB"; the '=' lookup below covers the other output form.
						linuxSystemInfo.TotalMemory = prtd.FindValue("Memory", ':').Trim();
						int memory = linuxSystemInfo.TotalMemory.IndexOf('(');
						if (memory > 0)
						{
							linuxSystemInfo.TotalMemory = linuxSystemInfo.TotalMemory.Remove(memory).Trim();
						}
					}
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "TotalMemory: " + linuxSystemInfo.TotalMemory);

					if (string.IsNullOrWhiteSpace(linuxSystemInfo.TotalMemory))
					{
						linuxSystemInfo.TotalMemory = prtd.FindValue("Memory", '=').Trim();
						int memory = linuxSystemInfo.TotalMemory.IndexOf('(');
						if (memory > 0)
						{
							linuxSystemInfo.TotalMemory = linuxSystemInfo.TotalMemory.Remove(memory).Trim();
						}
					}
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "TotalMemory: " + linuxSystemInfo.TotalMemory);

					if (string.IsNullOrWhiteSpace(linuxSystemInfo.Model))
					{
						// also cut '
						linuxSystemInfo.Model = prtd.FindValue("Model", ':').Trim().Trim('"', '\'');
					}
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "Model: " + linuxSystemInfo.Model);

					if (string.IsNullOrWhiteSpace(linuxSystemInfo.Model))
					{
						// also cut '
						linuxSystemInfo.Model = prtd.FindValue("model string", '=').Trim().Trim('"', '\'');
					}
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "Model: " + linuxSystemInfo.Model);

					if (string.IsNullOrWhiteSpace(linuxSystemInfo.Serial))
					{
						linuxSystemInfo.Serial = prtd.FindValue("Machine serial number", ':').Trim();
					}
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "Serial: " + linuxSystemInfo.Serial);

					if (string.IsNullOrWhiteSpace(linuxSystemInfo.Serial))
					{
						linuxSystemInfo.Serial = prtd.FindValue("Machine serial number", '=').Trim();
					}
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "Serial: " + linuxSystemInfo.Serial);
				}
				else
				{
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "TotalMemory & CpuName were both filled in");
				}

				if (string.IsNullOrWhiteSpace(linuxSystemInfo.Serial))
				{
					// find something in lshal
					// system.chassis.serial = 'Z39M6V1'  (string)
					string serialHal = _source.RunCommand("lshal | grep system.hardware.serial", false);
					serialHal = ErrorCheck(serialHal);
					Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), serialHal);
					// Extracts the text between "= '" and "'  (", so "system.hardware.serial =
					// 'ABC123'  (string)" yields "ABC123"; a missing "= '" gives -1 plus 3, which
					// is 2 and fails the serialStart > 2 test.
					int serialStart = serialHal.IndexOf("= '", System.StringComparison.InvariantCultureIgnoreCase) + 3;
					int serialStop = serialHal.IndexOf("'  (", System.StringComparison.InvariantCultureIgnoreCase);
					if (serialStart > 2 && serialStop > serialStart)
					{
						serialHal = serialHal.Substring(serialStart, serialStop - serialStart).Trim();
					}
					if (!string.IsNullOrWhiteSpace(serialHal))
					{
						linuxSystemInfo.Serial = serialHal;
					}
				}
				Logging.LogSection(LogSection.LogLinuxSystemInfo.ToString(), "Serial: " + linuxSystemInfo.Serial);
			}
			catch (Exception e)
			{
				Logging.LogToFile(e, "Linux SystemInfo");
			}
			return linuxSystemInfo;
		}

		/// <summary>
		/// This method scans PCI Cards of the Linux device.
		/// </summary>
		private void ScanPciCardsInfo(LinuxScanResult linuxScanResult)
		{
			try
			{
				// lspci -vm prints one Key: Value record per device, separated by blank lines;
				// when it is missing or fails, pciconf -lv is tried instead.
				string pciCards = ErrorCheck(_source.RunCommand("lspci -vm", false));
				if (!string.IsNullOrWhiteSpace(pciCards) && !pciCards.ToLowerInvariant().StartsWith("lspci: "))
				{
					string[] lines = pciCards.Split('\n');
					List<LinuxPciCard> graphics = new List<LinuxPciCard>();
					List<LinuxPciCard> pcicards = new List<LinuxPciCard>();
					List<string> fields = new List<string>();
					foreach (string line in lines)
					{
						// A blank line closes the record gathered in fields: a card with a device
						// name goes to graphics when its class mentions a VGA compatible
						// controller and to the general list otherwise. The blank line is then
						// added itself, so each later record starts with an empty entry.
						if (string.IsNullOrWhiteSpace(line))
						{
							try
							{
								LinuxPciCard pciCard = new LinuxPciCard
								{
									Name = fields.FindValue("device", ':', 1),
									Manufacturer = fields.FindValue("vendor", ':'),
									SubsystemName = fields.FindValue("sdevice", ':'),
									SubsystemManufacturer = fields.FindValue("svendor", ':'),
									Type = fields.FindValue("class", ':'),
									DeviceId = fields.FindValue("device", ':')
								};
								if (!string.IsNullOrWhiteSpace(pciCard.Name))
								{
									if (pciCard.Type.ToLowerInvariant().Contains("vga compatible controller"))
									{
										graphics.Add(pciCard);
									}
									else
									{
										pcicards.Add(pciCard);
									}
								}
							}
							catch
							{
								// ignored
							}
							fields.Clear();
						}
						fields.Add(line);
					}
					linuxScanResult.GraphicsCards = graphics;
					linuxScanResult.PciCards = pcicards;
				}
				else
				{
					pciCards = ErrorCheck(_source.RunCommand("pciconf -lv", false));
					if (!string.IsNullOrWhiteSpace(pciCards) && !pciCards.ToLowerInvariant().StartsWith("pciconf: "))
					{
						List<LinuxPciCard> graphics = new List<LinuxPciCard>();
						List<LinuxPciCard> pcicards = new List<LinuxPciCard>();
						string[] lines = pciCards.Split('\n');
						List<string> fields = new List<string>();
						foreach (string line in lines)
						{
							// In pciconf output each device starts with an unindented header line
							// followed by indented detail lines, so an unindented line closes the
							// previous device. At the very first header fields is still empty,
							// fields[0] throws and the empty catch skips it.
							if (!line.StartsWith(" "))
							{
								try
								{
									// first line is formatted differently
									LinuxPciCard pciCard = new LinuxPciCard
									{
										Manufacturer = fields.FindValue("vendor", '=').Trim('\''),
										Name = fields.FindValue("device", '=').Trim('\''),
										Type = fields.FindValue("subclass", '='),
										DeviceId = fields[0].Substring((fields[0].IndexOf('@') + 1), (fields[0].IndexOfAny(new char[] { ' ', '\t' }) - fields[0].IndexOf('@'))),
									};

									// display-class = graphics card
									if (fields.FindValue("class", '=', 1).ToLowerInvariant().Contains("display"))
									{
										// A class value containing "display" marks a graphics
										// card.
										graphics.Add(pciCard);
									}
									else
									{
										pcicards.Add(pciCard);
									}
								}
								catch { }
								fields.Clear();
							}
							fields.Add(line);
						}

						linuxScanResult.GraphicsCards = graphics;
						linuxScanResult.PciCards = pcicards;
					}
				}
			}
			catch (Exception e)
			{
				Logging.LogToFile(e, "Linux PCI Cards");
			}
		}


		/// <summary>
		/// This method scans the network info of the Linux device.
		/// </summary>
		/// <returns>The list of <see cref="LinuxNetworkDetection"/></returns>
		private List<LinuxNetworkDetection> ScanNetworkInfo(IAsset asset)
		{
			// Builds one LinuxNetworkDetection per interface. It tries ifconfig in several forms
			// and then netstat -ni, and parses the text in one of three formats: netstat columns,
			// BSD-style ifconfig recognised by "flags=", or classic Linux ifconfig. Interfaces
			// still lacking a MAC but holding a non-loopback IPv4 get one from the ARP table at
			// the end.
			IPAddress ip;
			List<LinuxNetworkDetection> networks = new List<LinuxNetworkDetection>();
			try
			{
				Logging.LogDebug(LogSection.LogLinuxNetwork.ToString(), asset, "Starting network scan");
				string network = "";
				// The sudo attempt runs only when the source has a Sudo value, and any sudo or
				// shell failure text clears the output so the plain commands below are tried.
				if (!string.IsNullOrWhiteSpace(_source.Sudo))
				{
					// trying sudo /sbin/ifconfig -a
					network = ErrorCheck(_source.RunCommand("/sbin/ifconfig -a", true));
					Logging.LogDebug(LogSection.LogLinuxNetwork.ToString(), asset, "sudo /sbin/ifconfig: " + network);
					if (network.Contains("Sorry, try again") || network.Contains(" have a tty to run ") || network.Contains("command not found") || network.Contains("not in the sudoers file") || network.Contains("sudo:"))
					{
						network = "";
					}
				}

				// trying /sbin/ifconfig -a
				if (string.IsNullOrWhiteSpace(network))
				{
					// This result is not passed through ErrorCheck, so error text such as
					// "/sbin/ifconfig: not found" stays in the output and triggers the Contains
					// test of the next step.
					network = _source.RunCommand("/sbin/ifconfig -a", false);
					Logging.LogDebug(LogSection.LogLinuxNetwork.ToString(), asset, "/sbin/ifconfig: " + network);
				}

				// Trying /usr/sbin/ifconfig -a
				if (string.IsNullOrWhiteSpace(network) || network.Contains("/sbin/ifconfig:"))
				{
					network = ErrorCheck(_source.RunCommand("/usr/sbin/ifconfig -a", false));
					Logging.LogDebug(LogSection.LogLinuxNetwork.ToString(), asset, "/usr/sbin/ifconfig: " + network);
				}

				// Trying ifconfig -a
				if (string.IsNullOrWhiteSpace(network) || network.Contains("/usr/sbin/ifconfig:"))
				{
					network = ErrorCheck(_source.RunCommand("ifconfig -a", false));
					Logging.LogDebug(LogSection.LogLinuxNetwork.ToString(), asset, "ifconfig: " + network);
				}

				// Trying netstat -ni
				if (string.IsNullOrWhiteSpace(network) || network.Contains("ifconfig:"))
				{
					network = ErrorCheck(_source.RunCommand("netstat -ni", false));
					Logging.LogDebug(LogSection.LogLinuxNetwork.ToString(), asset, "netstat: " + network);
					string[] lines = network.Split('\n');
					foreach (string line in lines)
					{
						string colspace = line.Trim();
						if (string.IsNullOrWhiteSpace(colspace) || colspace.ToLowerInvariant().StartsWith("name"))
							continue;

						string[] columns = colspace.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
						string name = columns[0];

						if (columns.Length >= 4 && IPAddress.TryParse(columns[3], out ip))
						{
							LinuxNetworkDetection existingnet = networks.FirstOrDefault(net2 => net2.Name == name);
							if (existingnet == null)
							{
								existingnet = new LinuxNetworkDetection { Name = name };
								networks.Add(existingnet);
							}

							if (ip.AddressFamily == AddressFamily.InterNetwork)
								existingnet.Ip4 = ip.ToString();
							else if (ip.AddressFamily == AddressFamily.InterNetworkV6)
								existingnet.Ip6 = ip.ToString();
						}
					}

					// Trying Get MACs through lanscan on HP-UX
					string mc = ErrorCheck(_source.RunCommand("lanscan -ai", false));
					// lanscan -ai gives a hex MAC and the interface name in its first two columns;
					// "0x001122334455" loses its 0x, parses as a positive hex number and is
					// converted for each interface of that name. Values that are zero or not hex
					// are ignored.
					if((!mc.Contains("lanscan:") && !string.IsNullOrWhiteSpace(mc)))
					{
						Logging.LogDebug(LogSection.LogLinuxNetwork.ToString(), asset, "lanscan: " + network);
						lines = mc.Split('\n');
						foreach (string line in lines)
						{
							string colspace = line.Trim();
							string[] columns = colspace.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
							if (columns.Length < 2)
								continue;
							string mac = columns[0].Trim().ToLowerInvariant();
							string name = columns[1];
							if (mac.StartsWith("0x"))
							{
								mac = mac.Substring(2);
							}
							long decimalmac;
							if (long.TryParse(mac, NumberStyles.HexNumber, null, out decimalmac) && decimalmac > 0)
							{
								foreach (var net in networks)
								{
									if (net.Name == name)
									{
										net.Mac = _macConverter.Convert(mac);
									}
								}
							}
						}
					}
					// Let's try to get MAC by getting the status of interface
					foreach (var net in networks)
					{
						// For each interface, ifconfig NAME output is scanned for the tokens
						// netmask and broadcast, each followed by its value; the loop stops one
						// short of the end so n+1 stays in range.
						network = ErrorCheck(_source.RunCommand("ifconfig " + ShellQuote(net.Name), false));
						Logging.LogDebug(LogSection.LogLinuxNetwork.ToString(), asset, "ifconfig " + net.Name + ": " + network);
						if(!network.Contains("ifconfig:"))
						{
							var lst = network.Split(new char[] { ' ', '\t', '\n'}, StringSplitOptions.RemoveEmptyEntries);
							for(var n=0; n<lst.Length-1; n++)
							{
							     string civ = lst[n].ToLowerInvariant();
							     if(civ=="netmask")
							     {
							     	net.Mask= lst[n+1];
							     }
							     if(civ=="broadcast")
 							     {
 							     	net.Broadcast= lst[n+1];
 							     }
							}
						}
					}
				}
				else if(network.Contains("flags="))
				{
					//BSD parsing
					Logging.LogDebug(LogSection.LogLinuxNetwork.ToString(), asset, "parsing ifconfig BSD");
					// Removes bracketed flag lists, so "flags=8843<UP,BROADCAST> mtu 1500" becomes
					// "flags=8843 mtu 1500", then inserts a blank line before every line that does
					// not start with a tab or space, making each interface its own blank-line
					// separated block.
					network = Regex.Replace(network, "<[^\n>]*>", "");
					network = Regex.Replace(network, "([^\n])\n([^\t ])", "$1\n\n$2");
					string[] splitnetwork = Regex.Split(network, "\n\n");
					List<string> eth = splitnetwork.ToList();
					eth.RemoveAll(string.IsNullOrWhiteSpace);

					bool wsmacs = false;
					foreach (string net in eth)
					{
						LinuxNetworkDetection n = new LinuxNetworkDetection();
						List<string> strs = net.Split('\n').ToList();
						strs.RemoveAll(string.IsNullOrWhiteSpace);
						// A block whose first line is indented is a continuation, not an
						// interface, and is skipped. The name is the text before the first space
						// or tab with a trailing ':' removed, so "em0: flags=8843 mtu 1500" gives
						// "em0".
						if (strs[0][0] == ' ' || strs[0][0] == '\t')
							continue;
						n.Name = strs[0].Remove(strs[0].IndexOfAny(new char[] { ' ', '\t' })).TrimEnd(':');
						// LinkEncap takes the first word of the value found for txqueuelen; the
						// ether, inet, broadcast and netmask values below are cut at their first
						// space in the same way.
						string strsa = strs.FindValue("txqueuelen", ' ');
						n.LinkEncap = strsa.Contains(' ') ? strsa.Remove(strsa.IndexOf(' ')) : strsa;
						// The MAC comes from the ether value, or from lladdr when there is none;
						// wsmacs records whether any interface yielded a MAC at all.
						strsa = strs.FindValue("ether", ' ');
						if (string.IsNullOrWhiteSpace(strsa))
						{
							strsa = strs.FindValue("lladdr", ' ');
						}
						strsa = strsa.Contains(' ') ? strsa.Remove(strsa.IndexOf(' ')) : strsa;
						n.Mac = _macConverter.Convert(strsa);
						if (!string.IsNullOrWhiteSpace(n.Mac))
						{
							wsmacs = true;
						}
						strsa = strs.FindValue("inet addr", ':');
						n.Ip4 = strsa.Contains(' ') ? strsa.Remove(strsa.IndexOf(' ')) : strsa;
						if (string.IsNullOrWhiteSpace(n.Ip4))
						{
							// multiple ip's with same mac, keep pulling while found
							int count = 0;
							List<string> ip4s = new List<string>();
							List<string> broadcasts = new List<string>();
							List<string> masks = new List<string>();
							while (true)
							{
								strsa = strs.FindValue("inet", ' ', count);
								strsa = strsa.Contains(' ') ? strsa.Remove(strsa.IndexOf(' ')) : strsa;
								if (string.IsNullOrWhiteSpace(strsa))
								{
									break;
								}
								ip4s.Add(strsa);
								strsa = strs.FindValue("broadcast", ' ', count);
								strsa = strsa.Contains(' ') ? strsa.Remove(strsa.IndexOf(' ')) : strsa;
								broadcasts.Add(strsa);
								strsa = strs.FindValue("netmask", ' ', count);
								strsa = strsa.Contains(' ') ? strsa.Remove(strsa.IndexOf(' ')) : strsa;
								if (strsa.ToLowerInvariant().StartsWith("0x"))
								{
									strsa = string.Format("{0}.{1}.{2}.{3}", int.Parse(strsa.Substring(2, 2), NumberStyles.HexNumber), int.Parse(strsa.Substring(4, 2), NumberStyles.HexNumber), int.Parse(strsa.Substring(6, 2), NumberStyles.HexNumber), int.Parse(strsa.Substring(8, 2), NumberStyles.HexNumber));
								}
								masks.Add(strsa);
								count++;
							}
							n.Ip4 = string.Join(", ", ip4s);
							n.Broadcast = string.Join(", ", broadcasts);
							n.Mask = string.Join(", ", masks);
						}
						else
						{
							strsa = strs.FindValue("broadcast", ' ');
							n.Broadcast = strsa.Contains(' ') ? strsa.Remove(strsa.IndexOf(' ')) : strsa;
							strsa = strs.FindValue("netmask", ' ');
							n.Mask = strsa.Contains(' ') ? strsa.Remove(strsa.IndexOf(' ')) : strsa;
							if (n.Mask.ToLowerInvariant().StartsWith("0x"))
							{
								n.Mask = string.Format("{0}.{1}.{2}.{3}", int.Parse(n.Mask.Substring(2, 2), NumberStyles.HexNumber), int.Parse(n.Mask.Substring(4, 2), NumberStyles.HexNumber), int.Parse(n.Mask.Substring(6, 2), NumberStyles.HexNumber), int.Parse(n.Mask.Substring(8, 2), NumberStyles.HexNumber));
							}
						}
						// For an inet6 value such as "fe80::1%em0 prefixlen 64 scopeid 0x1", Ip6
						// becomes "fe80::1%em0" and Scope becomes "0x1"; without "scopeid" Scope
						// is empty.
						strsa = strs.FindValue("inet6", ' ');
						n.Ip6 = strsa.Contains(' ') ? strsa.Remove(strsa.IndexOf(' ')) : strsa;
						strsa = strsa.Contains("scopeid") ? strsa.Substring(strsa.IndexOf("scopeid") + 7).Trim() : "";
						n.Scope = strsa.Contains(' ') ? strsa.Remove(strsa.IndexOf(' ')) : strsa;
						networks.Add(n);
					}

					// When no interface had a MAC, netstat -inaI runs per interface and sed keeps
					// only the MAC-shaped part of each line.
					if (!wsmacs)
					{
						Logging.LogDebug(LogSection.LogLinuxNetwork.ToString(), asset, "No macs found");
						// no macs found in ifconfig 
						// check what netstat says
						foreach (var net in networks)
						{
							string macifaceexe = "netstat -inaI " + ShellQuote(net.Name) + @" | sed -n 's/^.*[^0-9a-fA-F]\(\([0-9a-fA-F]\{1,2\}[\.:]\)\{5\}[0-9a-fA-F]\{1,2\}\).*$/\1/p'";
							string[] ss = ErrorCheck(_source.RunCommand(macifaceexe, false)).Split('\n');
							Logging.LogDebug(LogSection.LogLinuxNetwork.ToString(), asset, "netstat " + net.Name + ": " + string.Join(", ", ss));
							foreach (string s in ss)
							{
								// Single-digit groups are zero-padded before the groups are
								// rejoined with ':', so "0:c:29:a:b:1" becomes
								// "00:0c:29:0a:0b:01"; the first line the converter accepts wins.
								string[] chars = s.Trim().Split(new char[] { '.', ':' }, StringSplitOptions.RemoveEmptyEntries);
								for (int k = 0; k < chars.Length; k++)
								{
									if (chars[k].Length == 1)
									{
										chars[k] = "0" + chars[k];
									}
								}
								string sv = string.Join(":", chars);
								net.Mac = _macConverter.Convert(sv);
								if (!string.IsNullOrWhiteSpace(net.Mac))
									break;
							}
						}
					}
				}
				else
				{	//linux parsing
					Logging.LogDebug(LogSection.LogLinuxNetwork.ToString(), asset, "parsing ifconfig Linux");
					// Classic ifconfig output has one blank-line separated block per interface;
					// the name is the text before the first space, and each field is cut from
					// after its label up to the next space or newline.
					string[] splitnet = Regex.Split(network, "\n\n");
					List<string> eth = splitnet.ToList();
					eth.Remove("");

					foreach (string net in eth)
					{
						LinuxNetworkDetection n = new LinuxNetworkDetection();
						string mac = "";
						string hwAddr = "";
						string ip6 = "";
						string mask = "";
						string broadcast = "";
						string scope = "";
						if (net.Contains(" "))
						{
							n.Name = net.Substring(0, net.IndexOf(" ")).Trim();
						}
						if (net.Contains("Link encap:"))
						{
							// For "Link encap:Ethernet  HWaddr 00:11:22:33:44:55" LinkEncap is
							// "Ethernet"; the HWaddr value runs from after "HWaddr " to the end of
							// the line and is uppercased before conversion.
							mac = net.Substring(net.IndexOf("Link encap:") + 11);
							n.LinkEncap = mac.Remove(mac.IndexOf(' '));
						}
						if (net.Contains("HWaddr"))
						{
							hwAddr = net.Substring(net.IndexOf("HWaddr") + 7);
							n.Mac = _macConverter.Convert(hwAddr.Remove(hwAddr.IndexOf('\n')).ToUpperInvariant());
						}
						if (net.Contains("inet addr:"))
						{
							ip6 = net.Substring(net.IndexOf("inet addr:") + 10);
							n.Ip4 = ip6.Remove(ip6.IndexOf(' '));
						}
						if (net.Contains("Bcast:"))
						{
							broadcast = net.Substring(net.IndexOf("Bcast:") + 6);
							n.Broadcast = broadcast.Remove(broadcast.IndexOf(' '));
						}
						if (net.Contains("Mask:"))
						{
							mask = net.Substring(net.IndexOf("Mask:") + 5);
							n.Mask = mask.Remove(mask.IndexOf('\n'));
						}
						if (net.Contains("inet6 addr: "))
						{
							scope = net.Substring(net.IndexOf("inet6 addr: ") + 12);
							n.Ip6 = scope.Remove(scope.IndexOf(' '));
						}
						// The first "Scope:" in the block is on the inet6 line, so Scope is that
						// address's scope, such as "Link".
						if (net.Contains("Scope:"))
						{
							scope = net.Substring(net.IndexOf("Scope:") + 6);
							n.Scope = scope.Remove(scope.IndexOf('\n'));
						}
						networks.Add(n);
					}
				}

				//Do ARP check if no MAC was found
				foreach (var n in networks)
				{
					// Loopback addresses beginning with 127 are skipped; the first space-separated
					// token of the arp output that the converter accepts becomes the MAC.
					if (string.IsNullOrWhiteSpace(n.Mac) && !string.IsNullOrWhiteSpace(n.Ip4) && !n.Ip4.StartsWith("127"))
					{
						string arp = ErrorCheck(_source.RunCommand("/usr/sbin/arp " + ShellQuote(n.Ip4), false));
						Logging.LogDebug(LogSection.LogLinuxNetwork.ToString(), asset, "/usr/bin/arp " + n.Ip4 + ": " + arp);
						string[] info = arp.Split(' ');
						foreach (string strInfo in info)
						{
							n.Mac = _macConverter.Convert(strInfo);
							if (!string.IsNullOrWhiteSpace(n.Mac))
								break;
						}
					}
				}

				Logging.LogDebug(LogSection.LogLinuxNetwork.ToString(), asset, "");
			}
			catch (Exception e)
			{
				Logging.LogToFile(e, "Linux NetworkInfo");
			}

			return networks;
		}

		/// <summary>
		/// This method scans the default gateway from the Linux device.
		/// </summary>
		private void ScanDefaultGateway(LinuxScanResult linuxScanResult)
		{
			// only find default gateway if networks found.
			if (linuxScanResult.NetworkDetection == null || linuxScanResult.NetworkDetection.Count <= 0)
			{
				return;
			}
			string s = ErrorCheck(_source.RunCommand("netstat -rn | awk '/(^default)|(^0.0.0.0)/ {print $2 \" \" $6 \" \" $8}'", false));
			if (string.IsNullOrWhiteSpace(s))
			{
				return;
			}
			s = s.Trim();
			string[] split = s.Split(' ');
			string gateway = split[0];
			if (split.Length >= 2)
			{
				foreach (var n in linuxScanResult.NetworkDetection)
				{
					if (n.Name == split[1])
					{
						n.Gateway = gateway;
						return;
					}
				}
			}
			if (split.Length >= 3)
			{
				foreach (var n in linuxScanResult.NetworkDetection)
				{
					if (n.Name == split[2])
					{
						n.Gateway = gateway;
						return;
					}
				}
			}
		}

		/// <summary>
		/// This method is used to check the potential errors in the input string.
		/// </summary>
		/// <param name="s">Input string.</param>
		public static string ErrorCheck(string s)
		{
			// Cleans command output before parsing: null or blank gives "", leading lines starting
			// with "Could not chdir" or "******---->" are dropped one by one, and output beginning
			// with a shell name or "error:" prefix becomes "". So "Could not chdir to home
			// directory\nLinux\n" returns "Linux\n".
			if (string.IsNullOrWhiteSpace(s))
			{
				return "";
			}

			while (s.StartsWith("Could not chdir") || s.StartsWith("******---->"))
			{
				int a = s.IndexOf('\n');
				if (a == -1)
				{
					s = "";
				}
				else
				{
					s = s.Substring(a + 1);
				}
			}
			string lower = s.ToLowerInvariant().TrimStart();
			if (lower.StartsWith("bash:") || lower.StartsWith("ksh:") || lower.StartsWith("sh:") || lower.StartsWith("csh:") || lower.StartsWith("zsh:") || lower.StartsWith("error:") || lower.StartsWith("rbash:"))
			{
				return "";
			}

			// Error phrases are only searched in output shorter than 2000 characters, so long
			// listings that merely contain such a phrase somewhere are kept.
			if (lower.Length < 2000 && (lower.Contains("command not found") || lower.Contains("command not recognized") || lower.Contains("no such file or directory") || lower.Contains("command-not-found") || lower.Contains("tty name check failed") || lower.Contains("command contains an illegal sequence") || lower.Contains("illegal option")))
			{
				return "";
			}
			return s;
		}


		/// <summary>
		///     This method scans software installed on the Linux device using specific distro's package managers.
		/// </summary>
		private void ScanSoftwareInfo(IAsset asset, LinuxScanResult linuxScanResult)
		{
			try
			{
				// Package managers are probed in a fixed order, dpkg, rpm, pkg_info, equery,
				// pkginfo, lslpp and swlist, and the first that answers sets Software and returns,
				// so at most one list is stored.
				string pc = ErrorCheck(_source.RunCommand("type dpkg >/dev/null 2>&1 && echo \"found\" || echo \"not found\"", false).TrimEnd('\n'));
				Logging.LogDebug(LogSection.LogLinuxSoftware.ToString(), asset, "Dpkg check: " + pc);

				if (pc.StartsWith("found") && !pc.Contains("not found"))
				{
					List<LinuxSoftware> softwares = new List<LinuxSoftware>();
					string dpkg = ErrorCheck(_source.RunCommand("dpkg -l", false));
					Logging.LogDebug(LogSection.LogLinuxSoftware.ToString(), asset, "Dpkg output: " + dpkg);
					string[] softwareApi = dpkg.Split('\n');
					List<string> software = softwareApi.ToList();

					software.RemoveAll(p => p.Length == 0);

					// Drops everything before the dpkg header separator that starts with '+', such
					// as "+++-====-====-====", always keeping at least one line.
					while (software.Count > 1 && !software[0].StartsWith("+"))
					{
						software.RemoveAt(0);
					}

					string notParsedDebug = software[0];

					// Column borders come from the hyphens in that separator. Each Remove shifts
					// later positions left by one, so thirdIndexOfHyphen + 2 and
					// secondIndexOfHyphen + 1 give the original positions. For
					// "+++-=====-====-===" the hyphens are at 3, 9 and 14, so the name is read
					// from columns 4 to 8 and the version from 10 to 13, trailing spaces trimmed.
					int firstIndexOfHyphen = notParsedDebug.IndexOf('-');
					notParsedDebug =notParsedDebug.Remove(firstIndexOfHyphen,1);
					int secondIndexOfHyphen = notParsedDebug.IndexOf('-');
					notParsedDebug = notParsedDebug.Remove(secondIndexOfHyphen,1);
					int thirdIndexOfHyphen = notParsedDebug.IndexOf('-');
					thirdIndexOfHyphen = thirdIndexOfHyphen + 2;
					secondIndexOfHyphen++;
					software.RemoveAt(0);

					foreach (string sss in software)
					{
						try
						{
							// Only rows whose second status letter is 'i', as in "ii", are kept; a
							// row too short to index throws and is logged.
							if (sss[1] != 'i')
								continue;

							LinuxSoftware r = new LinuxSoftware();

							r.Name = sss.Remove(secondIndexOfHyphen).Substring(firstIndexOfHyphen + 1).TrimEnd(' ');
							r.Version = sss.Remove(thirdIndexOfHyphen).Substring(secondIndexOfHyphen + 1).TrimEnd(' ');

							// Left limits the version to 50 characters.
							r.Version = r.Version.Left(50);
							softwares.Add(r);

							if (r.Version.Length > 45)
							{
								Console.WriteLine(r.Version);
							}
						}
						catch (Exception e)
						{
							Logging.LogToFile(e, "Linux Software (dpkg) on asset " + _source.ServerName + ": Could not parse \"" + notParsedDebug + "\"");
						}
					}
					linuxScanResult.Software = softwares;
					return;
				}

				pc = ErrorCheck(_source.RunCommand("type rpm >/dev/null 2>&1 && echo \"found\" || echo \"not found\"", false).TrimEnd('\n'));
				Logging.LogDebug(LogSection.LogLinuxSoftware.ToString(), asset, "Rpm check: " + pc);
				if (pc.StartsWith("found") && !pc.Contains("not found"))
				{
					List<LinuxSoftware> softwares = new List<LinuxSoftware>();
					// The query format prints six newline-separated fields per package followed by
					// a <LS_DELIM> line; records with fewer than six lines are skipped, and a
					// multi-line summary keeps only its first line as Description.
					string rpm = ErrorCheck(_source.RunCommand("rpm -qa --qf \"%{NAME}\n%{VERSION}\n%{RELEASE}\n%{ARCH}\n%{INSTALLTIME:date}\n%{SUMMARY}\n<LS_DELIM>\n\"", false));
					Logging.LogDebug(LogSection.LogLinuxSoftware.ToString(), asset, "Rpm output: " + rpm);

					string[] parts = rpm.Split(new[] { "<LS_DELIM>\n" }, StringSplitOptions.RemoveEmptyEntries);
					Logging.LogDebug(LogSection.LogLinuxSoftware.ToString(), asset, "Found " + parts.Length + " parts after splitting");

					foreach (string strApplication in parts)
					{
						try
						{
							string[] fields = strApplication.Split('\n');
							if (fields.Length < 6)
							{
								Logging.LogDebug(LogSection.LogLinuxSoftware.ToString(), asset, "Software string not long enough: \r\n" + strApplication);
								continue;
							}

							LinuxSoftware r = new LinuxSoftware()
							{
								Name = fields[0],
								Version = fields[1],
								Release = fields[2],
								Architecture = fields[3],
								InstallDate = fields[4],
								Description = fields[5]
							};
							if (!string.IsNullOrWhiteSpace(r.Name))
							{
								Logging.LogDebug(LogSection.LogLinuxSoftware.ToString(), asset, "Adding " + r.Name);
								softwares.Add(r);
							}
							else
							{
								Logging.LogDebug(LogSection.LogLinuxSoftware.ToString(), asset, "Software string has no name: \r\n" + strApplication);
							}
						}
						catch (Exception e)
						{
							Logging.LogSection(LogSection.LogLinuxSoftware.ToString(), asset, e);
						}
					}
					Logging.LogDebug(LogSection.LogLinuxSoftware.ToString(), asset, "Found " + softwares.Count + " softwares");
					linuxScanResult.Software = softwares;
					return;
				}

				string releases = ErrorCheck(_source.RunCommand("pkg_info", false));
				Logging.LogDebug(LogSection.LogLinuxSoftware.ToString(), asset, "Pkg_info output: " + releases);
				if (!string.IsNullOrWhiteSpace(releases) && !releases.Trim().ToLowerInvariant().Contains("pkg_info: "))
				{
					List<LinuxSoftware> softwares = new List<LinuxSoftware>();
					string[] software = releases.Split('\n');
					foreach (string strApplication in software)
					{
						try
						{
							LinuxSoftware r = new LinuxSoftware();
							// A line like "curl-7.88.1 command line tool" splits at the first
							// space into package and description, then at the last hyphen into
							// name "curl" and version "7.88.1". Lines without a space, such as the
							// trailing empty one, make Remove(-1) throw and are skipped by the
							// empty catch.
							int index = strApplication.IndexOf(' ');
							r.Description = strApplication.Substring(index + 1).Trim();
							string app = strApplication.Remove(index);
							index = app.LastIndexOf('-');
							r.Name = app.Remove(index).Trim();
							r.Version = app.Substring(index + 1).Trim();
							softwares.Add(r);
						}
						catch
						{

						}
					}
					linuxScanResult.Software = softwares;
					return;
				}

				// equery prints name, version and revision separated by ":::"; lines with fewer
				// than three parts are skipped.
				releases = ErrorCheck(_source.RunCommand("equery list -F '$name:::$version:::$revision' '*'", false));
				Logging.LogDebug(LogSection.LogLinuxSoftware.ToString(), asset, "Equery output: " + releases);
				if (releases != "" && !releases.Trim().ToLowerInvariant().Contains("equery: "))
				{
					List<LinuxSoftware> softwares = new List<LinuxSoftware>();
					string[] software = releases.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
					foreach (string strApplication in software)
					{
						try
						{
							string[] splitRelease = strApplication.Split(new string[] { ":::" }, StringSplitOptions.None);
							if (splitRelease.Length < 3)
							{
								continue;
							}
							
							LinuxSoftware r = new LinuxSoftware
							{
								Name = splitRelease[0],
								Version = splitRelease[1],
								Release = splitRelease[2]
							};
							if (!string.IsNullOrWhiteSpace(r.Name))
							{
								softwares.Add(r);
							}
						}
						catch (Exception e)
						{
							Logging.LogToFile(e, "Linux Software (equery) on asset " + _source.ServerName + ": Could not parse \"" + strApplication + "\"");
						}
					}
					linuxScanResult.Software = softwares;
					return;
				}

				// search for pkginfo on Solaris
				releases = ErrorCheck(_source.RunCommand("pkginfo -il", false));
				Logging.LogDebug(LogSection.LogLinuxSoftware.ToString(), asset, "Pkginfo output: " + releases);
				if (releases != "" && !releases.Trim().ToLowerInvariant().Contains("pkginfo: "))
				{
					List<LinuxSoftware> softwares = new List<LinuxSoftware>();
					// pkginfo -il prints one blank-line separated block per package with NAME,
					// VERSION, ARCH, DESC and INSTDATE keys; blocks without a name are dropped.
					string[] software = Regex.Split(releases, "\n\n");
					foreach (string entry in software)
					{
						try
						{
							string[] fields = entry.Split(new string[] { "\n" }, StringSplitOptions.None);
							LinuxSoftware r = new LinuxSoftware
							{
								Name = fields.FindValue("NAME", ':'),
								Version = fields.FindValue("VERSION", ':'),
								Architecture = fields.FindValue("ARCH", ':'),
								Description = fields.FindValue("DESC", ':'),
								InstallDate = fields.FindValue("INSTDATE", ':'),
							};
							if (!string.IsNullOrWhiteSpace(r.Name))
							{
								softwares.Add(r);
							}
						}
						catch (Exception e)
						{
							Logging.LogToFile(e, "Linux Software (pkginfo) on asset " + _source.ServerName + ": Could not parse \"" + entry + "\"");
						}
					}
					linuxScanResult.Software = softwares;
					return;
				}
				// search for lslpp on AIX
				pc = ErrorCheck(_source.RunCommand("type lslpp > /dev/null 2>&1 && echo 'found' || echo 'not found'", false).TrimEnd('\n'));
				Logging.LogDebug(LogSection.LogLinuxSoftware.ToString(), asset, "Lslpp check: " + pc);
				if (pc.StartsWith("found") && !pc.Contains("not found"))
				{
					releases = ErrorCheck(_source.RunCommand("lslpp -lc", false));
					Logging.LogDebug(LogSection.LogLinuxSoftware.ToString(), asset, "Lslpp output: " + releases);
					List<LinuxSoftware> softwares = new List<LinuxSoftware>();
					string[] software = Regex.Split(releases, "\n");
					foreach (string entry in software)
					{
						string entryTrim = entry.Trim();
						if (entryTrim == "" || entryTrim.Trim().StartsWith("#"))
						{
							continue;
						}
						try
						{
							// lslpp -lc lines are colon-separated: field 1 is the name, 2 the
							// version and 6 the description, with field 0 as name fallback;
							// comment lines and lines with fewer than seven fields are skipped.
							string[] fields = entryTrim.Split(':');
							if (fields.Length < 7)
							{
								continue;
							}
							LinuxSoftware r = new LinuxSoftware()
							{
								Name = fields[1],
								Version = fields[2],
								Description = fields[6]
							};
							if (string.IsNullOrWhiteSpace(r.Name))
							{
								r.Name = fields[0];
							}
							if (!string.IsNullOrWhiteSpace(r.Name))
							{
								softwares.Add(r);
							}
						}
						catch (Exception e)
						{
							Logging.LogToFile(e, "Linux Software (lslpp) on asset " + _source.ServerName + ": Could not parse \"" + entryTrim + "\"");
						}
					}
					linuxScanResult.Software = softwares;
					return;
				}
				// search for swlist on HPUX
				pc = ErrorCheck(_source.RunCommand("type swlist >/dev/null 2>&1 && echo 'found' || echo 'not found'", false).TrimEnd('\n'));
				Logging.LogDebug(LogSection.LogLinuxSoftware.ToString(), asset, "Swlist check: " + pc);
				if (pc.StartsWith("found") && !pc.Contains("not found"))
				{
					releases = ErrorCheck(_source.RunCommand("swlist @/", false));
					Logging.LogDebug(LogSection.LogLinuxSoftware.ToString(), asset, "Swlist output: " + releases);
					List<LinuxSoftware> softwares = new List<LinuxSoftware>();
					string[] software = Regex.Split(releases, "\n");
					foreach (string entry in software)
					{
						string entryTrim = entry.Trim();
						if (entryTrim.StartsWith("#") || string.IsNullOrWhiteSpace(entryTrim))
						{
							continue;
						}
						try
						{
							// Splits into at most three parts so the description keeps its inner
							// spaces: "Pkg1  1.0  some description" gives name "Pkg1", version
							// "1.0" and description "some description".
							string[] fields = entryTrim.Split(new char[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
							if (fields.Length < 3)
							{
								continue;
							}
							LinuxSoftware r = new LinuxSoftware
							{
								Name = fields[0],
								Version = fields[1],
								Description = fields[2]
							};
							if (!string.IsNullOrWhiteSpace(r.Name))
							{
								softwares.Add(r);
							}
						}
						catch (Exception e)
						{
							Logging.LogToFile(e, "Linux Software (swlist) on asset " + _source.ServerName + ": Could not parse \"" + entryTrim + "\"");
						}
					}
					linuxScanResult.Software = softwares;
					return;
				}
				Logging.DBG(asset, "Unable to scan for software packages.");
			}
			catch (Exception e)
			{
				Logging.LogToFile(asset, e, "Linux Software on asset " + _source.ServerName);
			}
		}

		/// <summary>
		/// This method is used to scan uptime of the Linux device.
		/// </summary>
		private long ScanUptime(IAsset asset)
		{
			string result = "";
			try
			{
				// sed cuts /proc/uptime at the first dot, comma, space or tab, leaving whole
				// seconds, so "12345.67 8910.11" becomes "12345". Only a positive number is
				// returned; otherwise the uptime command is parsed.
				result = ErrorCheck(_source.RunCommand("cat /proc/uptime | sed 's/[\\., \\t].*$//'", false)).Trim();
				long uptotal;
				if (long.TryParse(result, out uptotal) && uptotal > 0)
				{
					return uptotal;
				}
			}
			catch (Exception e)
			{
				Logging.DBG(asset, e, "Linux /proc/uptime on asset " + _source.ServerName + ": " + result);
			}

			try
			{
				result = ErrorCheck(_source.RunCommand("uptime", false));
				if (result.StartsWith("uptime: "))
				{
					return 0;
				}

				string r = result;
				// Keeps the text between "up " and four characters before "user": " 10:15 up 3
				// days,  4:05,  2 users" loses "  2 users" and the trailing comma, leaving "3
				// days,  4:05" for UptimeConverter. Returns 0 when either word is missing or they
				// are too close together.
				int startIndex = r.IndexOf("up", System.StringComparison.Ordinal);
				int endIndex = r.IndexOf("user", System.StringComparison.Ordinal);
				if (startIndex < 0 || endIndex < 4 || endIndex - 4 <= (startIndex + 3))
				{
					return 0;
				}
				r = r.Remove(endIndex - 4).TrimEnd(',', ' ');
				r = r.Substring(startIndex + 3).TrimStart(' ');

				long uptime = UptimeConverter.ConvertUptime(r);
				return uptime;
			}
			catch (Exception e)
			{
				Logging.DBG(asset, e, "Linux Uptime on asset " + _source.ServerName + ": " + result);
			}
			return 0;
		}

		/// <summary>
		/// This method is used to scan SMBios of the Linux device.
		/// </summary>
		private List<SMBiosItem> ScanBios(SMBiosItemCreator itemCreator, string split, int type, string dmidecodepath, bool useSudo)
		{
			try
			{
				// Runs the tool with -t and the structure type, splits the output with the split
				// regex and creates one item per chunk through itemCreator, each filled by
				// FillValues. Blank output gives an empty list; an exception is logged and gives
				// null.
				string bios = _source.RunCommand(dmidecodepath + " -t " + type, useSudo);
				if (string.IsNullOrWhiteSpace(bios))
				{
					return new List<SMBiosItem>();
				}
				string[] biositems = Regex.Split(bios, split);

				List<SMBiosItem> res = new List<SMBiosItem>();
				foreach (string item in biositems)
				{
					SMBiosItem smbItem = itemCreator();
					FillValues(item, smbItem.Values.ToList());
					res.Add(smbItem);
				}

				return res;
			}
			catch (Exception e)
			{
				Logging.LogToFile(e, "Linux scan " + type);
				return null;
			}
		}

		/// <summary>
		/// This method is used to scan SMBios of the Linux device.
		/// </summary>
		private void ScanBios(SMBiosItem item, int type, string dmidecodepath, bool useSudo)
		{
			try
			{
				// Fills the given preset item in place from the tool's output for one type; blank
				// output leaves it untouched and errors are only logged.
				string bios = _source.RunCommand(dmidecodepath + " -t " + type, useSudo);
				if (!string.IsNullOrWhiteSpace(bios))
				{
					FillValues(bios, item.Values.ToList());
				}
			}
			catch (Exception e)
			{
				Logging.LogToFile(e, "Linux scan " + type);
			}
		}

		/// <summary>
		/// This method is used to scan hostname of the Linux device.
		/// </summary>
		private string ScanHostname()
		{
			try
			{
				// The hostname output is returned without ErrorCheck or trimming, and an exception
				// gives an empty string.
				string result = _source.RunCommand("hostname", false);
				return result;
			}
			catch (Exception e)
			{
				Logging.LogToFile(e, "Linux hostname");
			}
			return string.Empty;
		}

		#endregion
		/// <summary>
		/// Sets each field's Value by looking up the field's BiosName among the raw lines of text,
		/// with ':' as the separator.
		/// </summary>
		public void FillValues(string text, List<SMBiosField> items)
		{
			string[] items2 = text.Split('\n');
			List<string> strs = new List<string>();
			int j = 0;
			while (j < items2.Count())
			{
				string item = items2[j].Trim();
				if (items2[j].EndsWith(":"))
				{
					j++;
					List<string> s = new List<string>();
					while (j < items2.Count() && !items2[j].Contains(":"))
					{
						s.Add(items2[j].Trim());
						j++;
					}
					item = item + " " + string.Join(", ", s);
				}
				if (item.Contains(":"))
				{
					strs.Add(item);
				}
				j++;
			}
			foreach (SMBiosField u in items)
			{
				u.Value = items2.FindValue(u.BiosName, ':');
			}
		}

		/// <summary>
		/// Keeps only the text before the first double space and trims it, so "Model X   extra"
		/// becomes "Model X".
		/// </summary>
		public string DeleteUnneededText(string text)
		{
			if (text.Contains("  "))
			{
				text = text.Remove(text.IndexOf("  "));
			}
			string s = text.Trim();
			return s;
		}
	}
}
