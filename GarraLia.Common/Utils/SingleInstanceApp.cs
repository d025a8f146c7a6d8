using System;
using System.Threading;
using System.Windows;

namespace GarraLia.Common.Utils
{
    /// <summary>
    /// One copy of the application a session: a second copy wakes the first (which shows its window) and ends.
    /// </summary>
    public static class SingleInstanceApp
    {
        private static Mutex _mutex;
        private static EventWaitHandle _activation;

        public static bool CanStart(string id)
        {
            bool created;
            _mutex = new Mutex(true, id, out created);
            _activation = new EventWaitHandle(false, EventResetMode.AutoReset, id + ".activate");
            if (!created)
            {
                _activation.Set();
            }
            return created;
        }

        /// <summary>
        /// Calls onActivated on the window's thread each time another copy starts.
        /// </summary>
        public static void RegisterMainWindow(Window window, Action<string[]> onActivated)
        {
            var thread = new Thread(() =>
            {
                while (_activation.WaitOne())
                {
                    window.Dispatcher.BeginInvoke(onActivated, (object) new string[0]);
                }
            }) { IsBackground = true };
            thread.Start();
        }
    }
}
