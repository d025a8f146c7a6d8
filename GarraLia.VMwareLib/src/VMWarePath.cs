/*
 * Converts between three forms of a datastore file location: the vSphere text form "[ds]
 * a/b/file", a backslash form under the \\?\VMWARE prefix, and an HTTPS /folder address. Both
 * parsers split the input into the datastore first, the file name last and the segments between as
 * folders. They return false instead of throwing when the input is null or yields no segments.
 * CreateVirtualPath chains TryParse into the backslash form but leaves the file name out of the
 * path it returns.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using NLog;
using GarraLia.ServiceCommon.Services;
using GarraLia.ServiceCommon.SystemIO;
using GarraLia.ServiceCommon.VMWare;
using VMware.Vim;
using File = VMware.Vim.File;

namespace GarraLia.VMwareLib
{
    internal class VMWarePath
    {
        public static bool TryParse(string fullname, out string[] folderNames, out string filename, out string datastore)
        {
            char[] separators = { '[', ']', '/' };
            try
            {
                // Example: "[ds1] vm/disk.vmdk" splits to "ds1", "vm", "disk.vmdk", giving
                // datastore ds1, folders {vm} and file disk.vmdk. With only "[ds1]" the single
                // segment serves as both datastore and file name, and Take(-1) yields no folders.
                var splitted = fullname.Split(separators, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim()).ToArray();
                datastore = splitted.First();
                var count = splitted.Count();
                filename = splitted.Last();
                folderNames = splitted.Skip(1).Take(count - 2).ToArray();
                return true;
            }
            catch 
            {
                folderNames = null;
                filename = null;
                datastore = null;
                return false;
            }            
        }

        public static string CreatePath(string datastoreName, string[] folderNames = null, string fileName = null)
        {
            var builder = new StringBuilder();
            builder.Append("[" + datastoreName + "] ");
            // The file name is appended only when at least one folder is given, so
            // CreatePath("ds1", {"a","b"}, "x.vmdk") gives "[ds1] a/b/x.vmdk", while with no
            // folders the result is just "[ds1] ".
            if (folderNames != null && folderNames.Length > 0)
            {
                builder.Append(string.Join("/", folderNames) ?? "");

                if (!string.IsNullOrEmpty(fileName))
                {
                    builder.Append("/" + fileName);
                }
            }
            return builder.ToString();
        }

        public static bool TryParseVirtual(string virtualFullname, out string[] folderNames, out string filename, out string datastore)
        {
            char[] separators = { '\\' };
            var virtualFilepathPrefix = @"\\?\VMWARE";

            try
            {

                // Replace strips every occurrence of the prefix before splitting, so
                // \\?\VMWARE\ds1\a\x.vmdk becomes datastore ds1, folders {a} and file x.vmdk.
                var splitted = virtualFullname.Replace(virtualFilepathPrefix, "").Split(separators, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim()).ToArray();
                datastore = splitted.First();
                var count = splitted.Count();
                filename = splitted.Last();
                folderNames = splitted.Skip(1).Take(count - 2).ToArray();
                return true;
            }
            catch 
            {
                folderNames = null;
                filename = null;
                datastore = null;
                return false;
            }
        }

        public static string CreateHttpAccess(string host, string[] folderNames, string filename, string datastore, string datacenterName)
        {
            var builder = new StringBuilder();
            builder.Append("https://" + host + "/folder/");

            // Each folder is followed by a slash and the file, if any, comes last, then the query
            // names the datacenter and datastore. For folders {a} and file x.vmx the path part is
            // /folder/a/x.vmx.
            foreach (var folderName in folderNames)
            {
                builder.Append(folderName + "/");
            }

            if (!string.IsNullOrEmpty(filename))
            {
                builder.Append(filename ?? "");
            }

            builder.Append("?dcPath=" + datacenterName + "&dsName=" + datastore);

            return builder.ToString();
        }

        public static string CreateVirtualPath(string fullname, out string fileName)
        {
            string[] folders;
            string datastore;
            if (!VMWarePath.TryParse(fullname, out folders, out fileName, out datastore))
            {
                //cannot parse as VMWare path
                return fullname;
            }
            // For "[ds1] a/b/x.vmdk" this returns \\?\VMWARE\ds1\a\b with fileName x.vmdk. When
            // parsing fails, the input is returned unchanged and fileName is null.
            return @"\\?\VMWARE\" + datastore + @"\" + string.Join(@"\", folders);
        }
    }

    enum FileType
    {
        Unknown = 0,
        Config = 1,
        ExtendedConfig,
        nvRam,
        DiskDescriptor,
        DiskExtent,
        Log,
        SnapshotManifestList,
        SnapshotList,
        SnapshotData,
        Swap,
        UwSwap,
    }
}
