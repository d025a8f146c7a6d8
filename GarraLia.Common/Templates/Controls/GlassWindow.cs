using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Shell;

namespace GarraLia.Common.Templates.Controls
{
    /// <summary>
    /// The applications' window: its own frame drawn over the glass of the client area (WindowChrome),
    /// with a close button whose click the window handles (OnCloseButtonClick).
    /// </summary>
    public class GlassWindow : Window
    {
        public GlassWindow()
        {
            WindowChrome.SetWindowChrome(this, new WindowChrome { CaptionHeight = 32, GlassFrameThickness = new Thickness(-1) });
            CommandBindings.Add(new CommandBinding(SystemCommands.CloseWindowCommand, (sender, e) => OnCloseButtonClick(sender, e)));
        }

        /// <summary>
        /// The window's Win32 handle.
        /// </summary>
        protected IntPtr Handle => new WindowInteropHelper(this).Handle;

        protected virtual void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        [StructLayout(LayoutKind.Sequential)]
        protected struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;

            public int Width => right - left;
            public int Height => bottom - top;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        protected class MONITORINFO
        {
            public int cbSize = Marshal.SizeOf(typeof(MONITORINFO));
            public RECT rcMonitor;
            public RECT rcWork;
            public int dwFlags;
        }

        [DllImport("user32.dll")]
        protected static extern IntPtr MonitorFromWindow(IntPtr handle, int flags);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        protected static extern bool GetMonitorInfo(IntPtr monitor, [In, Out] MONITORINFO info);
    }
}
