// The rest of VixDiskLibWrapper: library start, connection, disk
// open, sector read and write, and the vMotion guard around a machine's disk access.
global using VixDiskLib;
global using static VixDiskLib.Api;
using System;
using System.Runtime.InteropServices;
using GarraLia.RemotingSharedLib.Business.Exceptions;

namespace GarraLia.VDDK
{
    public unsafe partial class VixDiskLibWrapper
    {
        // VDDK version the wrapper was written for.
        private const uint VddkMajorVersion = 6;
        private const uint VddkMinorVersion = 5;

        public void InitEx()
        {
            CheckStatus(VixDiskLib_InitEx(VddkMajorVersion, VddkMinorVersion, null, null));
            _vixDiskLibInitialized = true;
        }

        public void Connect(string host, string userName, string password, string vmxSpec, string thumbprint, int port, int nfcHostPort)
        {
            _vixConnectParams = NewConnectParams(host, userName, password, vmxSpec, thumbprint, port, nfcHostPort);
            VixDiskLibConnectParam* connection;
            CheckStatus(VixDiskLib_ConnectEx(_vixConnectParams, 0, null, null, &connection));
            _vixConnHandle = connection;
        }

        public void OpenDisk(bool readOnly, string diskPath)
        {
            IntPtr path = Marshal.StringToHGlobalAnsi(diskPath);
            try
            {
                VixDiskLibHandleStruct* disk;
                CheckStatus(VixDiskLib_Open(_vixConnHandle, (sbyte*)path, readOnly ? VIXDISKLIB_FLAG_OPEN_READ_ONLY : 0, &disk));
                _vixDiskHandle = disk;
            }
            finally
            {
                Marshal.FreeHGlobal(path);
            }
        }

        public void Read(ulong startSector, ulong numSectors, byte[] buffer)
        {
            fixed (byte* data = buffer)
            {
                CheckStatus(VixDiskLib_Read(_vixDiskHandle, startSector, numSectors, data));
            }
        }

        public void Write(ulong startSector, ulong numSectors, byte[] buffer)
        {
            fixed (byte* data = buffer)
            {
                CheckStatus(VixDiskLib_Write(_vixDiskHandle, startSector, numSectors, data));
            }
        }

        /// <summary>
        /// Asks the host to keep the machine named by vmxSpec in place (no vMotion) while its disks are read.
        /// </summary>
        public static void PrepareForAccess(string host, string userName, string password, string vmxSpec, string thumbprint, int port, int nfcHostPort)
        {
            Access(host, userName, password, vmxSpec, thumbprint, port, nfcHostPort, true);
        }

        public static void EndAccess(string host, string userName, string password, string vmxSpec, string thumbprint, int port, int nfcHostPort)
        {
            Access(host, userName, password, vmxSpec, thumbprint, port, nfcHostPort, false);
        }

        private static void Access(string host, string userName, string password, string vmxSpec, string thumbprint, int port, int nfcHostPort, bool prepare)
        {
            VixDiskLibConnectParams* connectParams = NewConnectParams(host, userName, password, vmxSpec, thumbprint, port, nfcHostPort);
            IntPtr identity = Marshal.StringToHGlobalAnsi(nameof(VixDiskLibWrapper));
            try
            {
                ulong status = prepare ? VixDiskLib_PrepareForAccess(connectParams, (sbyte*)identity) : VixDiskLib_EndAccess(connectParams, (sbyte*)identity);
                if (0 != status)
                    throw new VMWareException(new string(VixDiskLib_GetErrorText(status, null)), (int)status);
            }
            finally
            {
                Marshal.FreeHGlobal(identity);
                delete(connectParams);
            }
        }

        private static VixDiskLibConnectParams* NewConnectParams(string host, string userName, string password, string vmxSpec, string thumbprint, int port, int nfcHostPort)
        {
            VixDiskLibConnectParams* p = (VixDiskLibConnectParams*)Marshal.AllocHGlobal(sizeof(VixDiskLibConnectParams));
            p->vmxSpec = (sbyte*)Marshal.StringToHGlobalAnsi(vmxSpec);
            p->serverName = (sbyte*)Marshal.StringToHGlobalAnsi(host);
            p->thumbPrint = (sbyte*)Marshal.StringToHGlobalAnsi(thumbprint);
            p->userName = (sbyte*)Marshal.StringToHGlobalAnsi(userName);
            p->password = (sbyte*)Marshal.StringToHGlobalAnsi(password);
            p->port = (uint)port;
            p->nfcHostPort = (uint)nfcHostPort;
            return p;
        }

        // Frees what NewConnectParams allocated (the C++ wrapper's delete).
        private static void delete(VixDiskLibConnectParams* p)
        {
            Marshal.FreeHGlobal((IntPtr)p->vmxSpec);
            Marshal.FreeHGlobal((IntPtr)p->serverName);
            Marshal.FreeHGlobal((IntPtr)p->thumbPrint);
            Marshal.FreeHGlobal((IntPtr)p->userName);
            Marshal.FreeHGlobal((IntPtr)p->password);
            Marshal.FreeHGlobal((IntPtr)p);
        }
    }

    /// <summary>
    /// Where the wrapper logs; the VMware host sets it when it is first built.
    /// </summary>
    public static class VDDKLogger
    {
        public static GarraLia.RemotingSharedLib.ILogService Log { get; set; }
    }
}
