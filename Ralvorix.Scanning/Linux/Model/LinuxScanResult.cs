/*
 * Gathers all results of a Linux scan on top of ComputerScanResult; every list starts empty so
 * callers can add to it without null checks.
 */
using System.Collections.Generic;


namespace Ralvorix.Scanning.Linux.Model
{
   public class LinuxScanResult : ComputerScanResult
    {
        public LinuxSystemInfo SystemInfo = new LinuxSystemInfo();
        public bool DmidecodeNotInstalled = false;
        /// <summary>
        /// Stays null until SMBIOS data is set, and DmidecodeNotInstalled stays false unless set.
        /// </summary>
        public LinuxSMBiosInfo SmBiosInfo = null;
        public List<LinuxPciCard> GraphicsCards = new List<LinuxPciCard>();
        public List<LinuxPciCard> PciCards = new List<LinuxPciCard>();
        public List<LinuxSoundCard> SoundCards = new List<LinuxSoundCard>();
        public List<LinuxNetworkDetection> NetworkDetection = new List<LinuxNetworkDetection>();
        public List<LinuxHardDisk> HardDisks = new List<LinuxHardDisk>();
        public List<LinuxOpticalDrive> OpticalDrives = new List<LinuxOpticalDrive>();
        public List<LinuxVolume> Volumes = new List<LinuxVolume>();
        public List<LinuxSoftware> Software = new List<LinuxSoftware>();
    }
}
