using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using PrineMex.Utilities.Strings;
using Ralvorix.Scanning;

namespace PrineMex.BL;

/// <summary>
/// Opens and closes connections to remote shares (the helpdesk's attachment folder, a machine's
/// admin share) with the given account. On Windows through the network provider (WNetAddConnection2);
/// elsewhere no share can be mounted, so a path this machine already reaches (a local or mounted
/// folder) counts as connected and any other fails with "the network path was not found". The
/// results are Windows error codes: 0 connected, 1219 already connected under another account.
/// </summary>
public class FolderConnecter : IFolderConnecter
{
    private const int ErrorBadNetPath = 53;
    private const int ResourceTypeDisk = 1;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private sealed class NetResource
    {
        public int Scope;
        public int Type = ResourceTypeDisk;
        public int DisplayType;
        public int Usage;
        public string LocalName;
        public string RemoteName;
        public string Comment;
        public string Provider;
    }

    [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
    private static extern int WNetAddConnection2(NetResource netResource, string password, string username, int flags);

    [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
    private static extern int WNetCancelConnection2(string name, int flags, bool force);

    public int Connect(string remotePath, string userName, SecureString password, string assetName)
    {
        if (string.IsNullOrWhiteSpace(remotePath))
            return ErrorBadNetPath;
        IsConnectionDisposed = false;
        if (!OperatingSystem.IsWindows())
            return Directory.Exists(remotePath) ? 0 : ErrorBadNetPath;
        return WNetAddConnection2(new NetResource { RemoteName = remotePath.TrimEnd('\\') }, MyStrings.SecureStringToString(password), userName, 0);
    }

    /// <summary>Connects to the admin share of the asset's address with the current account.</summary>
    public int Connect(IAsset myAsset) =>
        string.IsNullOrWhiteSpace(myAsset?.IpAddress) ? ErrorBadNetPath : Connect($@"\\{myAsset.IpAddress}\admin$", null, null, myAsset.IpAddress);

    public string FailErrorMsg(int errorValue) => new Win32Exception(errorValue).Message;

    public bool IsConnectionDisposed { get; private set; }

    public void Dispose(string path)
    {
        IsConnectionDisposed = true;
        if (OperatingSystem.IsWindows() && !string.IsNullOrWhiteSpace(path))
            WNetCancelConnection2(path.TrimEnd('\\'), 0, true);
    }
}
