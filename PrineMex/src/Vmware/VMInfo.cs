/*
 * Defines plain data types for a virtual machine, its disks, guest addresses and network devices.
 * VmInfo also turns tools-state strings into byte codes. Each public lowercase set method
 * lowercases and trims its input, maps known values to codes from 1 upward, and stores 0 for
 * anything else. The byte properties have private setters, so outside code sets them only through
 * these methods.
 */
using System.Collections.Generic;

namespace PrineMex.Vmware
{
    public class Disk
    {
        public string Name { get; set; }
        public string URL { get; set; }
        public string TotalSpace { get; set; }
        public string FreeSpace { get; set; }
    }

    public class GuestData
    {
        public IEnumerable<string> IPAddress { get; set; }
        public string MACAddress { get; set; }
    }

    public class Network
    {
        public string Device { get; set; }
        public string Mac { get; set; }
        public string IpAddress { get; set; }
        public string SubnetMask { get; set; }
    }

    public class VmInfo
    {
        public string Name { get; set; }
        public string IPAddress { get; set; }
        public string IsRunning { get; set; }
        public string TotalMemory { get; set; }
        public int? CpuCount { get; set; }
        /// <summary>
        /// This holds the code stored by setToolsRunningStatus: 1 for executing scripts, 2 for not
        /// running, 3 for running, and 0 otherwise.
        /// </summary>
        public byte ToolsRunningStatus { get; private set; }

        private void SetToolsRunningStatus(byte value)
        {
            ToolsRunningStatus = value;
        }

        /// <summary>
        /// This holds the code stored by setToolsStatus, in the range 0 to 4.
        /// </summary>
        public byte ToolsStatus { get; private set; }

        private void SetToolsStatus(byte value)
        {
            ToolsStatus = value;
        }

        /// <summary>
        /// This holds the code stored by setToolsVersionStatus, in the range 0 to 4.
        /// </summary>
        public byte toolsVersionStatus { get; private set; }

        private void SetToolsVersionStatus(byte value)
        {
            toolsVersionStatus = value;
        }

        public string ToolsVersion { get; set; }
        public List<Disk> Disks { get; set; }
        public List<GuestData> Guest { get; set; }

        public void setToolsStatus(string value)
        {
            // The input is normalized before matching, so " ToolsOk " becomes "toolsok" and stores
            // 3. A null value throws from ToLower.
            switch (value.ToLower().Trim())
            {
                case "toolsnotinstalled":
                    SetToolsStatus(1);
                    return;
                case "toolsnotrunning":
                    SetToolsStatus(2);
                    return;
                case "toolsok":
                    SetToolsStatus(3);
                    return;
                case "toolsold":
                    SetToolsStatus(4);
                    return;
                // Any unrecognized text stores 0, so every call overwrites the previous code.
                default:
                    SetToolsStatus(0);
                    return;
            }
        }

        public void setToolsRunningStatus(string value)
        {
            // Matching is case- and space-insensitive here as well. For example,
            // "guestToolsRunning" stores 3.
            switch (value.ToLower().Trim())
            {
                case "guesttoolsexecutingscripts":
                    SetToolsRunningStatus(1);
                    return;
                case "guesttoolsnotrunning":
                    SetToolsRunningStatus(2);
                    return;
                case "guesttoolsrunning":
                    SetToolsRunningStatus(3);
                    return;
                // Unrecognized running states store 0.
                default:
                    SetToolsRunningStatus(0);
                    return;
            }
        }

        public void setToolsVersionStatus(string value)
        {
            // For example, "guestToolsNeedUpgrade" is lowercased to "guesttoolsneedupgrade" and
            // stores 2. A null value throws, as in the other set methods.
            switch (value.ToLower().Trim())
            {
                case "guesttoolscurrent":
                    SetToolsVersionStatus(1);
                    return;
                case "guesttoolsneedupgrade":
                    SetToolsVersionStatus(2);
                    return;
                case "guesttoolsnotinstalled":
                    SetToolsVersionStatus(3);
                    return;
                case "guesttoolsunmanaged":
                    SetToolsVersionStatus(4);
                    return;
                // Unrecognized version states store 0.
                default:
                    SetToolsVersionStatus(0);
                    return;

            }
        }
    }
}
