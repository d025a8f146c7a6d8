/*
 * Decides whether the client needs an update and stores the installer it receives. SaveInstaller
 * unzips the payload into a fixed file beside the application. ClientNeedsUpdate reads that file's
 * product version to decide whether it is older than the required version.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using Ralvorix.Echo.Client.IBL;
using Ralvorix.Echo.Client.Tools;
using Ralvorix.Echo.Shared.Tools;

namespace Ralvorix.Echo.Client.BL
{
    public class UpdateHelper : IUpdateHelper
    {
        private readonly string _installerPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DalteLor-windows.exe");

        public bool SaveInstaller(MemoryStream compressedInstallerStream, IFileSystem fileSystem)
        {
            try
            {
                Log.Verbose("Downloading installer...");
                // FileMode.Create overwrites any earlier installer. The file is opened before
                // unzipping, so if unzipping fails, the file is left empty and the method returns
                // false.
                using (var fs = new FileStream(_installerPath, FileMode.Create, FileAccess.Write))
                {
                    var installerPayload = fileSystem.UnZip(compressedInstallerStream.ToArray());
                    fs.Write(installerPayload, 0, installerPayload.Length);
                }

                return true;
            }
            catch (Exception ex)
            {
                Log.Verbose("Error while saving the installer: " + ex.Message);
                return false;
            }
        }

        public bool ClientNeedsUpdate(string dalteLorVersion, string version)
        {
            Log.Verbose("Checking version.");
            // Returns false when the required version is not newer than the given one; for
            // example, required 2.1 against 2.1 compares to 0. An empty given version skips this
            // check.
            if (!string.IsNullOrEmpty(version) && CompareVersions(dalteLorVersion, version) <= 0)
            {
                return false;
            }

            if (!File.Exists(_installerPath))
            {
                Log.Verbose("No installer found.");
                return true;
            }

            var fileVersion = FileVersionInfo.GetVersionInfo(_installerPath).ProductVersion;
            if (fileVersion == null)
            {
                return true;
            }

            return CompareVersions(fileVersion, dalteLorVersion) < 0;
        }

        private int CompareVersions(string clientVersion, string dalteLorVersion)
        {
            if (string.IsNullOrEmpty(clientVersion) || string.IsNullOrEmpty(dalteLorVersion))
            {
                return 0;
            }

            // Commas are accepted as separators. An empty input on either side returns 0 above,
            // which counts as equal.
            Version c = new Version(clientVersion.Replace(",", "."));
            Version l = new Version(dalteLorVersion.Replace(",", "."));
            return c.CompareTo(l);
        }
    }
}
