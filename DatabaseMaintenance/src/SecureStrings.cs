using System;
using System.Runtime.InteropServices;
using System.Security;

/// <summary>Plain/secure string conversion and the SMB share connection the import uses (WNetAddConnection2).</summary>
internal static class SecureStrings
{
    public static SecureString ToSecureString(string text)
    {
        SecureString secure = new SecureString();
        foreach (char c in text ?? string.Empty)
            secure.AppendChar(c);
        secure.MakeReadOnly();
        return secure;
    }

    public static string ToPlainText(SecureString secure)
    {
        if (secure == null)
            return null;
        IntPtr ptr = Marshal.SecureStringToGlobalAllocUnicode(secure);
        try
        {
            return Marshal.PtrToStringUni(ptr);
        }
        finally
        {
            Marshal.ZeroFreeGlobalAllocUnicode(ptr);
        }
    }

    /// <summary>Returns the Win32 result: 0 connected, 1219 already connected under other credentials.</summary>
    public static int ConnectShare(string path, string user, SecureString secret)
    {
        NetResource resource = new NetResource { Type = 1, RemoteName = path.TrimEnd('\\') };
        return WNetAddConnection2(resource, ToPlainText(secret), user, 0);
    }

    public static int DisconnectShare(string path)
    {
        return WNetCancelConnection2(path.TrimEnd('\\'), 0, true);
    }


    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private class NetResource
    {
        public int Scope;
        public int Type;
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
}
