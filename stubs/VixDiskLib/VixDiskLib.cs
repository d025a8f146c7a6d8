// Stand-in for VixDiskLib, the VDDK disk library of a vSphere host, which these machines lack: the
// functions the GarraLia VDDK wrapper calls, in the C API's form. No host is reached: a disk path
// "[datastore] folder/disk.vmdk" is the flat extent folder/disk-flat.vmdk under
// $VSPHERE_DATASTORES/datastore on this machine, read and written by 512-byte sectors, after
// VixDiskLib_InitEx.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace VixDiskLib
{
    /// <summary>
    /// Parameters of a connection, as the C struct holds them (ANSI strings).
    /// </summary>
    public unsafe struct VixDiskLibConnectParams
    {
        public sbyte* vmxSpec;
        public sbyte* serverName;
        public sbyte* thumbPrint;
        public sbyte* userName;
        public sbyte* password;
        public uint port;
        public uint nfcHostPort;
    }

    /// <summary>
    /// Opaque connection handle.
    /// </summary>
    public struct VixDiskLibConnectParam
    {
        internal int Id;
    }

    /// <summary>
    /// Opaque disk handle.
    /// </summary>
    public struct VixDiskLibHandleStruct
    {
        internal int Id;
    }

    public static unsafe class Api
    {
        public const ulong VIX_OK = 0;
        public const ulong VIX_E_FAIL = 1;
        public const ulong VIX_E_INVALID_ARG = 3;
        public const ulong VIX_E_FILE_NOT_FOUND = 4;
        public const uint VIXDISKLIB_FLAG_OPEN_READ_ONLY = 4;
        public const uint VIXDISKLIB_SECTOR_SIZE = 512;

        private static readonly Dictionary<int, string> Connections = new Dictionary<int, string>();
        private static readonly Dictionary<int, FileStream> Disks = new Dictionary<int, FileStream>();
        private static readonly Dictionary<ulong, IntPtr> ErrorTexts = new Dictionary<ulong, IntPtr>();
        private static readonly HashSet<string> PreparedMachines = new HashSet<string>();
        private static int _nextId;
        private static bool _initialized;

        // Connections need the library started (and not exited since).
        public static ulong VixDiskLib_InitEx(uint majorVersion, uint minorVersion, sbyte* libDir, sbyte* configFile)
        {
            _initialized = true;
            return VIX_OK;
        }

        public static void VixDiskLib_Exit()
        {
            lock (Disks)
            {
                foreach (FileStream disk in Disks.Values) disk.Dispose();
                Disks.Clear();
                Connections.Clear();
                _initialized = false;
            }
        }

        public static ulong VixDiskLib_ConnectEx(VixDiskLibConnectParams* connectParams, byte readOnly, sbyte* snapshotRef, sbyte* transportModes, VixDiskLibConnectParam** connection)
        {
            string root = Environment.GetEnvironmentVariable("VSPHERE_DATASTORES");
            if (connectParams == null || connection == null) return VIX_E_INVALID_ARG;
            if (!_initialized || string.IsNullOrEmpty(root) || !Directory.Exists(root)) return VIX_E_FAIL;
            lock (Disks)
            {
                VixDiskLibConnectParam* handle = (VixDiskLibConnectParam*)Marshal.AllocHGlobal(sizeof(VixDiskLibConnectParam));
                handle->Id = ++_nextId;
                Connections[handle->Id] = root;
                *connection = handle;
            }
            return VIX_OK;
        }

        public static ulong VixDiskLib_Disconnect(VixDiskLibConnectParam* connection)
        {
            if (connection == null) return VIX_E_INVALID_ARG;
            lock (Disks)
            {
                Connections.Remove(connection->Id);
            }
            Marshal.FreeHGlobal((IntPtr)connection);
            return VIX_OK;
        }

        // Marks the machine (the vmxSpec of the parameters) as being read: the host keeps it from
        // migrating until EndAccess.
        public static ulong VixDiskLib_PrepareForAccess(VixDiskLibConnectParams* connectParams, sbyte* identity)
        {
            if (connectParams == null || connectParams->vmxSpec == null || identity == null) return VIX_E_INVALID_ARG;
            lock (PreparedMachines) PreparedMachines.Add(new string(connectParams->vmxSpec));
            return VIX_OK;
        }

        public static ulong VixDiskLib_EndAccess(VixDiskLibConnectParams* connectParams, sbyte* identity)
        {
            if (connectParams == null || connectParams->vmxSpec == null || identity == null) return VIX_E_INVALID_ARG;
            lock (PreparedMachines) return PreparedMachines.Remove(new string(connectParams->vmxSpec)) ? VIX_OK : VIX_E_FAIL;
        }

        public static ulong VixDiskLib_Open(VixDiskLibConnectParam* connection, sbyte* path, uint flags, VixDiskLibHandleStruct** diskHandle)
        {
            if (connection == null || path == null || diskHandle == null) return VIX_E_INVALID_ARG;
            Match m = Regex.Match(new string(path), @"^\[(?<ds>[^\]]+)\]\s*(?<file>.+)\.vmdk$");
            string root;
            lock (Disks)
            {
                if (!m.Success || !Connections.TryGetValue(connection->Id, out root)) return VIX_E_INVALID_ARG;
            }
            string extent = Path.Combine(root, m.Groups["ds"].Value, m.Groups["file"].Value + "-flat.vmdk");
            if (!File.Exists(extent)) return VIX_E_FILE_NOT_FOUND;
            bool readOnly = (flags & VIXDISKLIB_FLAG_OPEN_READ_ONLY) != 0;
            FileStream stream = new FileStream(extent, FileMode.Open, readOnly ? FileAccess.Read : FileAccess.ReadWrite, FileShare.Read);
            lock (Disks)
            {
                VixDiskLibHandleStruct* handle = (VixDiskLibHandleStruct*)Marshal.AllocHGlobal(sizeof(VixDiskLibHandleStruct));
                handle->Id = ++_nextId;
                Disks[handle->Id] = stream;
                *diskHandle = handle;
            }
            return VIX_OK;
        }

        public static ulong VixDiskLib_Close(VixDiskLibHandleStruct* diskHandle)
        {
            if (diskHandle == null) return VIX_E_INVALID_ARG;
            lock (Disks)
            {
                FileStream stream;
                if (Disks.TryGetValue(diskHandle->Id, out stream))
                {
                    stream.Dispose();
                    Disks.Remove(diskHandle->Id);
                }
            }
            Marshal.FreeHGlobal((IntPtr)diskHandle);
            return VIX_OK;
        }

        public static ulong VixDiskLib_Read(VixDiskLibHandleStruct* diskHandle, ulong startSector, ulong numSectors, byte* readBuffer)
        {
            return Transfer(diskHandle, startSector, numSectors, readBuffer, false);
        }

        public static ulong VixDiskLib_Write(VixDiskLibHandleStruct* diskHandle, ulong startSector, ulong numSectors, byte* writeBuffer)
        {
            return Transfer(diskHandle, startSector, numSectors, writeBuffer, true);
        }

        // Reads past the end of the extent give zeros, as an unallocated area of a disk does.
        private static ulong Transfer(VixDiskLibHandleStruct* diskHandle, ulong startSector, ulong numSectors, byte* buffer, bool write)
        {
            if (diskHandle == null || buffer == null) return VIX_E_INVALID_ARG;
            FileStream stream;
            lock (Disks)
            {
                if (!Disks.TryGetValue(diskHandle->Id, out stream)) return VIX_E_INVALID_ARG;
            }
            byte[] data = new byte[numSectors * VIXDISKLIB_SECTOR_SIZE];
            try
            {
                stream.Position = (long)(startSector * VIXDISKLIB_SECTOR_SIZE);
                if (write)
                {
                    Marshal.Copy((IntPtr)buffer, data, 0, data.Length);
                    stream.Write(data, 0, data.Length);
                    return VIX_OK;
                }
                int read = 0, n;
                while (read < data.Length && (n = stream.Read(data, read, data.Length - read)) > 0) read += n;
                Marshal.Copy(data, 0, (IntPtr)buffer, data.Length);
                return VIX_OK;
            }
            catch (IOException)
            {
                return VIX_E_FAIL;
            }
            catch (UnauthorizedAccessException)
            {
                return VIX_E_FAIL;
            }
            catch (NotSupportedException)
            {
                return VIX_E_FAIL;
            }
        }

        // The text is kept for the process, as the caller does not free it.
        public static sbyte* VixDiskLib_GetErrorText(ulong error, sbyte* locale)
        {
            lock (ErrorTexts)
            {
                IntPtr text;
                if (!ErrorTexts.TryGetValue(error, out text))
                {
                    string message = error == VIX_E_INVALID_ARG ? "One of the parameters was invalid"
                        : error == VIX_E_FILE_NOT_FOUND ? "The file was not found"
                        : error == VIX_OK ? "The operation was successful" : "Unknown error";
                    text = Marshal.StringToHGlobalAnsi(message);
                    ErrorTexts[error] = text;
                }
                return (sbyte*)text;
            }
        }
    }
}
