using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace Rebex.IO
{
    /// <summary>
    /// Kernel32 file functions. Because of SetLastError = true, Marshal.GetLastWin32Error gives the
    /// cause after a false or invalid return.
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "CreateFile", SetLastError = true)]
        public static extern SafeFileHandle CreateFile(string fileName, uint desiredAccess, uint shareMode, IntPtr securityAttributes, uint creationDisposition, uint flagsAndAttributes, IntPtr templateFile);

        /// <summary>
        /// Each time is passed as an array so null can be given for a time. Win32 leaves a time it
        /// gets NULL for unchanged.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "SetFileTime", SetLastError = true)]
        public static extern bool SetFileTime(SafeFileHandle file, NativeMethods.FileTime[] creationTime, NativeMethods.FileTime[] lastAccessTime, NativeMethods.FileTime[] lastWriteTime);

        [DllImport("Kernel32.dll", EntryPoint = "SetEndOfFile", SetLastError = true)]
        public static extern bool SetEndOfFile(SafeFileHandle file);

        [DllImport("Kernel32.dll", EntryPoint = "SetFilePointerEx", SetLastError = true)]
        public static extern bool SetFilePointerEx(SafeFileHandle file, long distance, out long newPosition, FileMoveMethod moveMethod);

        [DllImport("Kernel32.dll", EntryPoint = "ReadFile", SetLastError = true)]
        public static extern bool ReadFile(SafeFileHandle file, IntPtr buffer, uint bytesToRead, out uint bytesRead, IntPtr overlapped);

        [DllImport("Kernel32.dll", EntryPoint = "WriteFile", SetLastError = true)]
        public static extern bool WriteFile(SafeFileHandle file, IntPtr buffer, uint bytesToWrite, out uint bytesWritten, IntPtr overlapped);

        /// <summary>
        /// Returns InvalidHandleValue on failure. A valid handle must be released with FindClose.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "FindFirstFile", SetLastError = true)]
        public static extern IntPtr FindFirstFile(string fileName, out NativeMethods.FindData findData);

        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "FindNextFile", SetLastError = true)]
        public static extern bool FindNextFile(IntPtr findHandle, out NativeMethods.FindData findData);

        [DllImport("Kernel32.dll", EntryPoint = "FindClose", SetLastError = true)]
        public static extern bool FindClose(IntPtr findHandle);

        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "GetFileAttributesEx", SetLastError = true)]
        public static extern bool GetFileAttributesEx(string fileName, NativeMethods.FileInfoLevel infoLevel, out NativeMethods.FileAttributeData fileInformation);

        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "DeleteFile", SetLastError = true)]
        public static extern bool DeleteFile(string fileName);

        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "RemoveDirectory", SetLastError = true)]
        public static extern bool RemoveDirectory(string pathName);

        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "CreateDirectory", SetLastError = true)]
        public static extern bool CreateDirectory(string pathName, IntPtr securityAttributes);

        /// <summary>
        /// The progress routine and its data are raw pointers, so IntPtr.Zero means no callback.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "MoveFileWithProgress", SetLastError = true)]
        public static extern bool MoveFileWithProgress(string existingFileName, string newFileName, IntPtr progressRoutine, IntPtr data, int flags);

        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "CopyFileEx", SetLastError = true)]
        public static extern bool CopyFileEx(string existingFileName, string newFileName, IntPtr progressRoutine, IntPtr data, IntPtr cancel, int copyFlags);

        /// <summary>
        /// Converts to UTC, then counts 100-ns ticks since 1601-01-01. Earlier dates clamp to 0.
        /// For 1601-01-02 UTC: 86400 s × 10^7 = 864,000,000,000 ticks, split into high and low
        /// 32-bit halves.
        /// </summary>
        public static NativeMethods.FileTime ToFileTime(DateTime value)
        {
            long ticks = value.ToUniversalTime().Ticks;
            long epochTicks = NativeMethods.FileTimeEpoch.Ticks;
            long fileTime = ticks - epochTicks;
            if (fileTime < 0L)
            {
                fileTime = 0L;
            }
            return new NativeMethods.FileTime
            {
                HighDateTime = (uint)(fileTime >> 32),
                LowDateTime = (uint)(fileTime & 4294967295L)
            };
        }

        /// <summary>
        /// The result has DateTimeKind.Utc, because AddTicks keeps the epoch's Kind.
        /// </summary>
        public static DateTime FromFileTime(NativeMethods.FileTime value)
        {
            long fileTime = value.HighDateTime;
            // Both halves are widened from uint, so no sign bit leaks into the 64-bit value.
            fileTime = (fileTime << 32) + value.LowDateTime;
            return NativeMethods.FileTimeEpoch.AddTicks(fileTime);
        }

        /// <summary>
        /// Win32 reports failure either as a null handle or as -1 (InvalidHandleValue), depending
        /// on the function.
        /// </summary>
        public static bool IsInvalidHandle(IntPtr handle)
        {
            long value = handle.ToInt64();
            return value == 0L || value == -1L;
        }

        /// <summary>
        /// With this prefix, the Unicode Win32 file functions accept paths longer than 260
        /// characters.
        /// </summary>
        public const string LongPathPrefix = "\\\\?\\";

        /// <summary>
        /// The four generic rights occupy the top four bits of an access mask.
        /// </summary>
        public const uint GenericRead = 2147483648U;

        public const uint GenericWrite = 1073741824U;

        public const uint GenericExecute = 536870912U;

        public const uint GenericAll = 268435456U;

        public const uint FileShareRead = 1U;

        public const uint FileShareWrite = 2U;

        public const uint FileShareDelete = 4U;

        public const int CreateNew = 1;

        public const int CreateAlways = 2;

        public const int OpenExisting = 3;

        public const int OpenAlways = 4;

        public const int TruncateExisting = 5;

        public const uint FileAttributeReadOnly = 1U;

        public const uint FileAttributeHidden = 2U;

        public const uint FileAttributeSystem = 4U;

        public const uint FileAttributeDirectory = 16U;

        public const uint FileAttributeArchive = 32U;

        public const uint FileAttributeDevice = 64U;

        public const uint FileAttributeNormal = 128U;

        public const uint FileAttributeTemporary = 256U;

        public const uint FileAttributeSparseFile = 512U;

        public const uint FileAttributeReparsePoint = 1024U;

        public const uint FileAttributeCompressed = 2048U;

        public const uint FileAttributeOffline = 4096U;

        public const uint FileAttributeNotContentIndexed = 8192U;

        public const uint FileAttributeEncrypted = 16384U;

        public const uint FileFlagWriteThrough = 2147483648U;

        public const uint FileFlagOverlapped = 1073741824U;

        public const uint FileFlagNoBuffering = 536870912U;

        public const uint FileFlagRandomAccess = 268435456U;

        public const uint FileFlagSequentialScan = 134217728U;

        public const uint FileFlagDeleteOnClose = 67108864U;

        public const uint FileFlagBackupSemantics = 33554432U;

        public const uint FileFlagPosixSemantics = 16777216U;

        public const uint FileFlagOpenReparsePoint = 2097152U;

        public const uint FileFlagOpenNoRecall = 1048576U;

        public const uint FileFlagFirstPipeInstance = 524288U;

        public const uint AccessNone = 0U;

        public const uint Delete = 65536U;

        public const uint ReadControl = 131072U;

        /// <summary>
        /// Delete | ReadControl: 65536 + 131072 = 196608.
        /// </summary>
        public const uint DeleteAndReadControl = 196608U;

        public const uint WriteDac = 262144U;

        public const uint WriteOwner = 524288U;

        public const uint Synchronize = 1048576U;

        /// <summary>
        /// 2031616 = 0x1F0000 = Delete | ReadControl | WriteDac | WriteOwner | Synchronize.
        /// </summary>
        public const uint StandardRightsRequired = 2031616U;

        private static readonly DateTime FileTimeEpoch = new DateTime(1601, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static readonly IntPtr InvalidHandleValue = new IntPtr(-1);

        /// <summary>
        /// Standard (0) selects the FileAttributeData layout for GetFileAttributesEx.
        /// </summary>
        public enum FileInfoLevel
        {
            Standard,
            MaxInfoLevel
        }

        /// <summary>
        /// Field order must match the native attribute-data struct. The size is FileSizeHigh
        /// &lt;&lt; 32 | FileSizeLow.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct FileAttributeData
        {
            public uint Attributes;

            public NativeMethods.FileTime CreationTime;

            public NativeMethods.FileTime LastAccessTime;

            public NativeMethods.FileTime LastWriteTime;

            public uint FileSizeHigh;

            public uint FileSizeLow;
        }

        /// <summary>
        /// Field order and the 260- and 14-character inline buffers must match the native Unicode
        /// find-data struct, or FileName is read from the wrong bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct FindData
        {
            public uint Attributes;

            public NativeMethods.FileTime CreationTime;

            public NativeMethods.FileTime LastAccessTime;

            public NativeMethods.FileTime LastWriteTime;

            public uint FileSizeHigh;

            public uint FileSizeLow;

            public uint Reserved0;

            public uint Reserved1;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string FileName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
            public string AlternateFileName;
        }

        /// <summary>
        /// The low part comes first, as in native FILETIME. Swapping the fields would corrupt every
        /// marshalled time.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct FileTime
        {
            public uint LowDateTime;

            public uint HighDateTime;
        }
    }
}
