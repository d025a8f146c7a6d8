using System.Runtime.InteropServices;

namespace PrineMex.Utilities.SystemInfo
{
    public static class Memory
    {
        /// <summary>
        /// The physical memory the host can still hand out: ullAvailPhys on Windows, MemAvailable of
        /// /proc/meminfo on Linux.
        /// </summary>
        public static long GetAvailablePhysicalMemoryInBytes()
        {
            if (OperatingSystem.IsWindows())
            {
                var status = new MemoryStatusEx { Length = (uint)Marshal.SizeOf<MemoryStatusEx>() };
                if (!GlobalMemoryStatusEx(ref status))
                    throw new InvalidOperationException("GlobalMemoryStatusEx failed with error " + Marshal.GetLastWin32Error());
                return (long)status.AvailPhys;
            }

            var line = File.ReadLines("/proc/meminfo").FirstOrDefault(l => l.StartsWith("MemAvailable:", StringComparison.Ordinal))
                       ?? throw new InvalidOperationException("/proc/meminfo has no MemAvailable line");
            // The line reads "MemAvailable:   123456 kB".
            return long.Parse(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)[1]) * 1024;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct MemoryStatusEx
        {
            public uint Length;
            public uint MemoryLoad;
            public ulong TotalPhys;
            public ulong AvailPhys;
            public ulong TotalPageFile;
            public ulong AvailPageFile;
            public ulong TotalVirtual;
            public ulong AvailVirtual;
            public ulong AvailExtendedVirtual;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GlobalMemoryStatusEx(ref MemoryStatusEx buffer);
    }
}
