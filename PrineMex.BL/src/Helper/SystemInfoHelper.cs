/*
 * Checks host resources before work: free disk space on the drive holding a directory, and free
 * physical memory against a fixed 500 MB floor. The memory check keeps a shared flag under a lock.
 * A critical warning is logged on every low reading, but the recovery message only once per low
 * spell.
 */
using System;
using System.IO;
using PrineMex.IBL.Helper;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.SystemInfo;

namespace PrineMex.BL.Helper;

public class SystemInfoHelper : ISystemInfoHelper
{
    #region Private Fields

    private readonly object m_availableMemoryLock = new object();
    private bool m_showCritical = true;

    #endregion Private Fields

    #region Public Constructors

    public SystemInfoHelper()
    {
    }

    #endregion Public Constructors

    #region Public Methods

    /// <summary>
    /// Determines if there's enough free disk space available in the scan directory
    /// </summary>
    /// <param name="sizeNeededInMb">size needed in MB.</param>
    public bool IsEnoughDiskSpaceAvailable(string directory, int sizeNeededInMb)
    {
        try
        {
            var dirInfo = new DirectoryInfo(directory);
            // Space is measured on the drive at the directory's root.
            var logicalDisk = new DriveInfo(dirInfo.Root.FullName);

            // Integer division truncates to whole megabytes and the test is strict: 1,572,864,000
            // bytes is 1500 MB, which fails a 1500 MB request.
            return logicalDisk.AvailableFreeSpace / 1024 / 1024 > sizeNeededInMb;
        }
        catch (Exception ex)
        {
            // Any failure, such as a bad path or missing drive, counts as not enough space.
            Logger.DBG(ex);
            return false;
        }
    }

    /// <summary>
    /// Determines if there's enough memory available on the host.
    /// </summary>
    public bool IsEnoughMemoryAvailable(Action<string> logCallback)
    {
        double memorySizeFreeInBytes;
        double memorySizeFreeInMegabytes;

        try
        {
            memorySizeFreeInBytes = Memory.GetAvailablePhysicalMemoryInBytes();
            memorySizeFreeInMegabytes = BytesToMegabytes(memorySizeFreeInBytes);
            Logger.DBG($"{StringTable.AvailableMemorySize}{Math.Round(memorySizeFreeInMegabytes)}{StringTable.MB}");
        }
        catch (Exception e)
        {
            // If memory cannot be read the check passes, so a failing probe does not block work.
            logCallback($"{StringTable.UnableGetAvailableMemory}{e.Message}");
            return true;
        }

        // The lock guards m_showCritical so that concurrent callers cannot both report the
        // recovery.
        lock(m_availableMemoryLock){ 
            if (memorySizeFreeInMegabytes >= 500)
            {
                if (!m_showCritical)
                {
                    m_showCritical = true;
                    logCallback(StringTable.memory_back_to_normal);
                }
            }
            else
            {
                m_showCritical = false;
                logCallback(StringTable.memory_is_critical + FormatByteSize(memorySizeFreeInBytes));
            }
            // Returns false while below 500 MB, and true once memory is at or above it.
            return m_showCritical;
        }
    }
    #endregion Public Methods

    #region Internal Methods

    internal string FormatByteSize(double memorySize)
    {
        var dblSByte = memorySize;
        int i = 0;
        // Example: 1,610,612,736 bytes divides three times to 1.5, giving index 3 and the text 1.5
        // GB.
        while ((dblSByte >= 1024) && (i < 5))
        {
            dblSByte = dblSByte / 1024.0;
            i++;
        }

        string[] byteSizes = [StringTable.Bytes, StringTable.KB, StringTable.MB, StringTable.GB, StringTable.TB];
        return Math.Round(dblSByte, 2) + " " + byteSizes[i];
    }

    #endregion Internal Methods

    #region Private Methods

    private double BytesToMegabytes(double bytes)
    {
        return bytes / Math.Pow(1024, 2);
    }

    #endregion Private Methods
}
