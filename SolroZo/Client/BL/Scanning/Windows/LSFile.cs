/*
 * Collects file metadata for each file named in the configuration. Environment variables in each
 * name are expanded first. Version, company, size and three timestamps are filled in only when the
 * file exists, but a missing file still yields an entry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Ralvorix.Echo.Client.BL.Scanning.Model;
using Ralvorix.Echo.Client.Tools;
using Ralvorix.Echo.Server.Domain;

namespace Ralvorix.Echo.Client.BL.Scanning.Windows
{
    internal static class LSFile
    {
        /// <summary>
        /// Returns an empty list when no files are configured.
        /// </summary>
        public static List<ScanFileInfo> GetFiles(IConfigSettings registrySettings)
        {
            var files = new List<ScanFileInfo>();

            if (registrySettings.FileList.Count > 0)
            {
                foreach (var scanFile in registrySettings.FileList)
                {
                    try
                    {
                        var pathFound = false;
                        var path = "";
                        var version = "";
                        var company = "";
                        var fileSize = "";
                        var creationDate = "";
                        var lastAccessed = "";
                        var lastModified = "";

                        // Expands %NAME% references, so %ProgramFiles%\App\app.exe becomes an
                        // absolute path; variables that are not defined stay as written.
                        path = Environment.ExpandEnvironmentVariables(scanFile.FileName);
                        // A missing file still produces an entry with IsFound false and empty
                        // metadata strings. Every configured name that causes no exception
                        // therefore appears in the result.
                        if (File.Exists(path))
                        {
                            pathFound = true;
                            var myFileVersionInfo = FileVersionInfo.GetVersionInfo(path);
                            version = myFileVersionInfo.FileVersion;
                            company = myFileVersionInfo.CompanyName;

                            var myFileInfo = new FileInfo(path);
                            fileSize = myFileInfo.Length.ToString();
                            // Timestamps are local times in a 14-digit year-to-second form with no
                            // separators, and the size is Length in bytes.
                            creationDate = myFileInfo.CreationTime.ToString("yyyyMMddHHmmss");
                            lastAccessed = myFileInfo.LastAccessTime.ToString("yyyyMMddHHmmss");
                            lastModified = myFileInfo.LastWriteTime.ToString("yyyyMMddHHmmss");
                        }

                        var specificFile = new ScanFileInfo
                        {
                            FullPath = path,
                            IsFound = pathFound,
                            Version = version,
                            CompanyName = company,
                            Filesize = fileSize,
                            CreationDate = creationDate,
                            LastAccessed = lastAccessed,
                            LastModified = lastModified
                        };
                        files.Add(specificFile);
                    }
                    catch (Exception ex)
                    {
                        // An exception for one file is logged, that file gets no entry and the
                        // loop continues, so the list can be shorter than FileList.
                        Log.Error(ex);
                    }
                }
            }

            return files;
        }
    }
}
