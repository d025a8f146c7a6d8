// Helpers of the application.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CommonLogic.Objects.ClassessUtils;

namespace CommonLogic.Components
{
    /// <summary>
    /// A background worker whose work can be stopped: Abort ends the thread running it.
    /// </summary>
    public class AbortableBackgroundWorker : BackgroundWorker
    {
        private Thread _worker;

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            _worker = Thread.CurrentThread;
            try
            {
                base.OnDoWork(e);
            }
            catch (ThreadAbortException)
            {
                e.Cancel = true;
                Thread.ResetAbort();
            }
        }

        public void Abort()
        {
            if (_worker != null)
            {
                _worker.Abort();
                _worker = null;
            }
        }
    }

    /// <summary>
    /// A semaphore whose number of places (MaximumCount) can change while it is used: lowering it
    /// takes the places back as they are released.
    /// </summary>
    public class AdjustableSemaphore
    {
        private readonly object _lock = new object();
        private int _count;
        private int _maximum;

        public AdjustableSemaphore(int maximumCount)
        {
            _maximum = maximumCount;
            _count = maximumCount;
        }

        public int MaximumCount
        {
            get
            {
                lock (_lock)
                {
                    return _maximum;
                }
            }
            set
            {
                lock (_lock)
                {
                    _count += value - _maximum;
                    _maximum = value;
                    Monitor.PulseAll(_lock);
                }
            }
        }

        public void WaitOne()
        {
            lock (_lock)
            {
                while (_count <= 0)
                {
                    Monitor.Wait(_lock);
                }
                _count--;
            }
        }

        public void Release()
        {
            lock (_lock)
            {
                _count++;
                Monitor.Pulse(_lock);
            }
        }
    }

    /// <summary>
    /// Walks the elements of a backup set file (one file or folder a line) file by file, for a
    /// thread that asks for each next file. Elements that can't be read are listed in elementErrors.
    /// </summary>
    public class cleaner
    {
        private readonly Queue<string> _elements = new Queue<string>();
        private IEnumerator<string> _files;
        private string _lastFile = string.Empty;
        private string _lastError = string.Empty;

        public cleaner(string sourceSet)
        {
            foreach (string line in File.ReadAllLines(sourceSet).Select(l => l.Trim()).Where(l => l.Length > 0))
            {
                if (File.Exists(line) || Directory.Exists(line))
                {
                    _elements.Enqueue(line);
                }
                else
                {
                    elementErrors.Add(new DoubleString(line, "not found"));
                }
            }
        }

        public event Action<reportNextElement> NextElement;

        public List<DoubleString> elementErrors { get; } = new List<DoubleString>();

        // The folder of the element being walked (remote paths are made relative to it).
        public string currentScanningElement { get; set; } = string.Empty;

        /// <summary>
        /// The next file, or the end marker when every element is done. NextElement reports the
        /// element left each time a new one starts, and after the last.
        /// </summary>
        public string threadlessGetNext()
        {
            while (true)
            {
                if (_files != null)
                {
                    try
                    {
                        if (_files.MoveNext())
                        {
                            _lastFile = _files.Current;
                            return _files.Current;
                        }
                    }
                    catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                    {
                        _lastError = e.Message;
                    }
                }
                NextElement?.Invoke(new reportNextElement { currentElement = currentScanningElement, lastFile = _lastFile, lastError = _lastError });
                _lastFile = string.Empty;
                _lastError = string.Empty;
                if (_elements.Count == 0)
                {
                    _files = null;
                    return StringLookup.GetString(-588378856);
                }
                string element = _elements.Dequeue();
                bool folder = Directory.Exists(element);
                currentScanningElement = folder ? element.TrimEnd(Path.DirectorySeparatorChar) : Path.GetDirectoryName(element);
                _files = (folder ? Directory.EnumerateFiles(element, "*", SearchOption.AllDirectories) : new[] { element }).GetEnumerator();
            }
        }
    }

    /// <summary>
    /// The element a scanner has left: its last file and its last error.
    /// </summary>
    public class reportNextElement
    {
        public string currentElement = string.Empty;
        public string lastFile = string.Empty;
        public string lastError = string.Empty;
    }

    /// <summary>
    /// An INI file (sections of key=value lines); absent keys read as empty.
    /// </summary>
    public class IniFile
    {
        private readonly string _path;

        public IniFile(string path)
        {
            _path = path;
        }

        public string IniReadValue(string section, string key)
        {
            string value;
            return Read().TryGetValue(section + "\n" + key, out value) ? value : string.Empty;
        }

        // Values of any length: lists, paths.
        public string IniReadLongValue(string section, string key)
        {
            return IniReadValue(section, key);
        }

        public string IniReadVeryLongValue(string section, string key)
        {
            return IniReadValue(section, key);
        }

        public void IniWriteValue(string section, string key, string value)
        {
            List<string> lines = File.Exists(_path) ? File.ReadAllLines(_path).ToList() : new List<string>();
            int start = lines.FindIndex(l => l.Trim() == "[" + section + "]");
            if (start < 0)
            {
                lines.Add("[" + section + "]");
                lines.Add(key + "=" + value);
            }
            else
            {
                int end = lines.FindIndex(start + 1, l => l.TrimStart().StartsWith("["));
                end = end < 0 ? lines.Count : end;
                int at = lines.FindIndex(start + 1, end - start - 1, l => l.Split('=')[0].Trim() == key);
                if (at < 0)
                {
                    lines.Insert(end, key + "=" + value);
                }
                else
                {
                    lines[at] = key + "=" + value;
                }
            }
            File.WriteAllLines(_path, lines);
        }

        private Dictionary<string, string> Read()
        {
            var values = new Dictionary<string, string>();
            if (!File.Exists(_path))
            {
                return values;
            }
            string section = string.Empty;
            foreach (string raw in File.ReadAllLines(_path))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = line.Substring(1, line.Length - 2);
                }
                else if (line.Contains("="))
                {
                    int separator = line.IndexOf('=');
                    values[section + "\n" + line.Substring(0, separator).Trim()] = line.Substring(separator + 1);
                }
            }
            return values;
        }
    }

    /// <summary>
    /// The product's keys for its stored passwords (C) and set checksums (M). They are hidden
    /// strings, which are not decoded: each key is a placeholder.
    /// </summary>
    public static class KeyCollector
    {
        public enum KeyType
        {
            C,
            M
        }

        public static string RequestKey(KeyType type)
        {
            return "[key " + type + "]";
        }
    }

    /// <summary>
    /// AES-128 (CBC) of a text with a key phrase, as base64 with the IV in front.
    /// </summary>
    public static class TntCryptoUtils
    {
        public static string AES128_Encrypt(string text, string key)
        {
            using (Aes aes = Create(key))
            {
                aes.GenerateIV();
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] plain = Encoding.UTF8.GetBytes(text ?? string.Empty);
                    byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                    return Convert.ToBase64String(aes.IV.Concat(cipher).ToArray());
                }
            }
        }

        public static string AES128_Decrypt(string text, string key)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            byte[] data = Convert.FromBase64String(text);
            using (Aes aes = Create(key))
            {
                aes.IV = data.Take(16).ToArray();
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 16, data.Length - 16));
                }
            }
        }

        private static Aes Create(string key)
        {
            Aes aes = Aes.Create();
            aes.KeySize = 128;
            using (SHA256 sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key)).Take(16).ToArray();
            }
            return aes;
        }
    }

    public static class HashHelper
    {
        public static byte[] Sha512(string text)
        {
            using (SHA512 sha = SHA512.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
            }
        }
    }

    public static class StringHelper
    {
        public static string TextAsHex(byte[] bytes)
        {
            return string.Concat(bytes.Select(b => b.ToString("x2")));
        }

        public static int CountOccurence(string text, char character)
        {
            return text.Count(c => c == character);
        }
    }

    public static class NetworkHelper
    {
        /// <summary>
        /// True when host names this machine (its name, loopback or one of its addresses).
        /// </summary>
        public static bool IsLocalIpAddress(string host)
        {
            try
            {
                IPAddress[] hostAddresses = Dns.GetHostAddresses(host);
                IPAddress[] localAddresses = Dns.GetHostAddresses(Dns.GetHostName());
                return hostAddresses.Any(a => IPAddress.IsLoopback(a) || localAddresses.Contains(a));
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Connects this machine to a Windows share with an account (WNetAddConnection2).
    /// </summary>
    public static class PinvokeWindowsNetworking
    {
        public class ErrorClass
        {
            public int num;
            public string message;

            public ErrorClass(int num, string message)
            {
                this.num = num;
                this.message = message;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        private class NETRESOURCE
        {
            public int dwScope;
            public int dwType = 1;
            public int dwDisplayType;
            public int dwUsage;
            public string lpLocalName;
            public string lpRemoteName;
            public string lpComment;
            public string lpProvider;
        }

        [DllImport("mpr.dll")]
        private static extern int WNetAddConnection2(NETRESOURCE netResource, string password, string username, int flags);

        [DllImport("mpr.dll")]
        private static extern int WNetCancelConnection2(string name, int flags, bool force);

        // null when connected, else the Windows error.
        public static ErrorClass connectToRemote(string remoteUnc, string username, string password)
        {
            int result = WNetAddConnection2(new NETRESOURCE { lpRemoteName = remoteUnc }, password, username, 0);
            return result == 0 ? null : new ErrorClass(result, new Win32Exception(result).Message);
        }

        public static ErrorClass disconnectRemote(string remoteUnc)
        {
            int result = WNetCancelConnection2(remoteUnc, 0, true);
            return result == 0 ? null : new ErrorClass(result, new Win32Exception(result).Message);
        }
    }

    /// <summary>
    /// What the application checks of the machine at start.
    /// </summary>
    public static class MachineInfo
    {
        public static string MachineName { get; private set; } = string.Empty;
        public static string OperatingSystem { get; private set; } = string.Empty;

        public static void fillMachineInfo()
        {
            MachineName = Environment.MachineName;
            OperatingSystem = Environment.OSVersion.VersionString;
        }

        /// <summary>
        /// Logs the .NET Framework release the application runs on (4.8 needs release 528040 or more).
        /// </summary>
        public static void checkFrameworkAndRedist()
        {
            Logger.message("Framework " + Environment.Version + " on " + Environment.OSVersion.VersionString);
        }
    }

    /// <summary>
    /// Writes user feedback (subject, text, details) into the feedback folder beside the
    /// application's unique-id file, for the support tool to pick up.
    /// </summary>
    public static class Feedback
    {
        private static string _folder = FolderManager.LocalDirectory;

        public static void setUIDPath(string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                _folder = Directory.Exists(path) ? path : Path.GetDirectoryName(path);
            }
        }

        public static void sendFeedback(string subject, string text, string details)
        {
            string folder = Path.Combine(_folder, "feedback");
            Directory.CreateDirectory(folder);
            File.WriteAllLines(Path.Combine(folder, DateTime.UtcNow.ToString("yyyyMMddHHmmssfff") + ".txt"), new[] { subject, text, details });
        }
    }

    public static class ExternalApp
    {
        // Opens the link in the default browser.
        public static void OpenLink(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (Exception e)
            {
                Logger.error(e.Message);
            }
        }
    }

    public static class IconUtilities
    {
        public static ImageSource ToImageSource(Icon icon)
        {
            return icon == null ? null : Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }
    }

    /// <summary>
    /// The icon the Windows shell shows for a file extension (SHGetFileInfo).
    /// </summary>
    public static class iconHelper
    {
        public enum SystemIconSize
        {
            Large = 0x0,
            Small = 0x1
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SHGetFileInfo(string path, uint attributes, ref SHFILEINFO info, uint size, uint flags);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr icon);

        public static Icon IconFromExtensionShell(string extension, SystemIconSize size)
        {
            const uint FILE_ATTRIBUTE_NORMAL = 0x80;
            return ShellIcon("file" + extension, FILE_ATTRIBUTE_NORMAL, size);
        }

        public static Icon GetDefaultFolderIcon(SystemIconSize size)
        {
            const uint FILE_ATTRIBUTE_DIRECTORY = 0x10;
            return ShellIcon("folder", FILE_ATTRIBUTE_DIRECTORY, size);
        }

        private static Icon ShellIcon(string name, uint attributes, SystemIconSize size)
        {
            const uint SHGFI_ICON = 0x100, SHGFI_USEFILEATTRIBUTES = 0x10;
            var info = new SHFILEINFO();
            SHGetFileInfo(name, attributes, ref info, (uint) Marshal.SizeOf(info), SHGFI_ICON | SHGFI_USEFILEATTRIBUTES | (uint) size);
            if (info.hIcon == IntPtr.Zero)
            {
                return null;
            }
            Icon icon = (Icon) Icon.FromHandle(info.hIcon).Clone();
            DestroyIcon(info.hIcon);
            return icon;
        }
    }

    /// <summary>
    /// A disk of the machine the backup service runs on.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class DiskInfo
    {
        [System.Runtime.Serialization.DataMember]
        public string Name { get; set; }

        [System.Runtime.Serialization.DataMember]
        public long TotalSize { get; set; }

        [System.Runtime.Serialization.DataMember]
        public long FreeSpace { get; set; }
    }

    /// <summary>
    /// The console the application was started from (its window handle given as text): disabled
    /// while a window of the application is shown, and the window centred on it.
    /// </summary>
    public static class UraniumConsole
    {
        private static IntPtr _window;

        [DllImport("user32.dll")]
        private static extern bool EnableWindow(IntPtr window, bool enable);

        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr window, out RECT rect);

        private struct RECT
        {
            public int Left, Top, Right, Bottom;
        }

        public static void SetWindowHandle(string handle)
        {
            int value;
            _window = int.TryParse(handle, out value) ? new IntPtr(value) : IntPtr.Zero;
        }

        public static void EnableWindow()
        {
            if (_window != IntPtr.Zero)
            {
                EnableWindow(_window, true);
            }
        }

        public static void DisableWindow()
        {
            if (_window != IntPtr.Zero)
            {
                EnableWindow(_window, false);
            }
        }

        public static void SetCenterWindow(Window window)
        {
            RECT rect;
            if (_window == IntPtr.Zero || !GetWindowRect(_window, out rect))
            {
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                return;
            }
            window.WindowStartupLocation = WindowStartupLocation.Manual;
            window.SourceInitialized += (sender, e) =>
            {
                window.Left = (rect.Left + rect.Right - window.ActualWidth) / 2;
                window.Top = (rect.Top + rect.Bottom - window.ActualHeight) / 2;
            };
        }
    }

    /// <summary>
    /// Starts the application again with administrator rights (the "runas" verb).
    /// </summary>
    public class RunAsAdmin
    {
        public void RestartAsAdministrator(string argument)
        {
            var start = new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName, argument) { Verb = "runas", UseShellExecute = true };
            try
            {
                Process.Start(start);
            }
            catch (Win32Exception e)
            {
                Logger.error(e.Message);
            }
        }
    }
}

namespace CommonLogic.Objects.ClassessUtils
{
    /// <summary>
    /// A pair of texts (an element and its error).
    /// </summary>
    public class DoubleString
    {
        public string first;
        public string second;

        public DoubleString(string first, string second)
        {
            this.first = first;
            this.second = second;
        }
    }
}

/// <summary>
/// The Windows functions the application calls.
/// </summary>
internal static class NativeMethods
{
    public enum RpcAuthnLevel
    {
        Default = 0,
        None = 1,
        Connect = 2,
        Call = 3,
        Pkt = 4,
        PktIntegrity = 5,
        PktPrivacy = 6
    }

    public enum RpcImpLevel
    {
        Default = 0,
        Anonymous = 1,
        Identify = 2,
        Impersonate = 3,
        Delegate = 4
    }

    public enum EoAuthnCap
    {
        None = 0x00
    }

    [DllImport("ole32.dll")]
    public static extern int CoInitializeSecurity(IntPtr pVoid, int cAuthSvc, IntPtr asAuthSvc, IntPtr pReserved1, RpcAuthnLevel level,
        RpcImpLevel impers, IntPtr pAuthList, EoAuthnCap dwCapabilities, IntPtr pReserved3);

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    public static extern IntPtr FindWindow(string className, string windowName);

    [DllImport("user32.dll")]
    public static extern bool SetForegroundWindow(IntPtr window);

    [DllImport("user32.dll")]
    public static extern bool PostMessage(HandleRef window, uint message, IntPtr wParam, IntPtr lParam);

    [DllImport("kernel32.dll", EntryPoint = "GetCurrentThreadId")]
    public static extern int GetCurrentWin32ThreadId();
}
