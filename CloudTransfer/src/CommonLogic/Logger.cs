using System;
using System.Collections.Generic;
using System.IO;
using CommonLogic.Const;

namespace CommonLogic.Components
{
    /// <summary>
    /// The application's log (CloudTransfer.log in the local folder). An entry whose id belongs to a
    /// running operation (getUniqueID) is also raised as StatusEvent, which the windows follow.
    /// </summary>
    public static class Logger
    {
        public class StatusEventArgs : EventArgs
        {
            public StatusEventArgs()
            {
            }

            public StatusEventArgs(ServiceEvent status, double progress, string id, string text)
            {
                Status = status;
                Progress = progress;
                IdString = id;
                ErrorText = text;
            }

            public ServiceEvent Status { get; set; }
            public string IdString { get; set; }
            public string ErrorText { get; set; }
            public double Progress { get; set; }
        }

        private static readonly object FileLock = new object();
        private static readonly HashSet<string> Operations = new HashSet<string>();

        public static event EventHandler<StatusEventArgs> StatusEvent;

        // Also writes the message entries (otherwise alerts and errors only).
        public static bool advancedLog;

        public static void message(string text)
        {
            message(text, ServiceEvent.undef, string.Empty);
        }

        public static void message(string text, ServiceEvent status, string id)
        {
            if (advancedLog)
            {
                Write("MESSAGE", text);
            }
            triggerEvent(status, id, text, 0f);
        }

        public static void alert(string text)
        {
            alert(text, ServiceEvent.undef, string.Empty);
        }

        public static void alert(string text, ServiceEvent status, string id)
        {
            Write("ALERT", text);
            triggerEvent(status, id, text, 0f);
        }

        public static void error(Exception exception)
        {
            error(exception.ToString(), ServiceEvent.error, string.Empty);
        }

        public static void error(string text)
        {
            error(text, ServiceEvent.undef, string.Empty);
        }

        public static void error(string text, ServiceEvent status, string id)
        {
            Write("ERROR", text);
            triggerEvent(status, id, text, 0f);
        }

        /// <summary>
        /// A new id for an operation whose entries are raised as events.
        /// </summary>
        public static string getUniqueID(string prefix)
        {
            string id = prefix + Guid.NewGuid().ToString("N");
            lock (Operations)
            {
                Operations.Add(id);
            }
            return id;
        }

        public static void killUniqueID(string id)
        {
            lock (Operations)
            {
                Operations.Remove(id);
            }
        }

        public static void triggerEvent(ServiceEvent status, string id, string text, double progress)
        {
            lock (Operations)
            {
                if (string.IsNullOrEmpty(id) || !Operations.Contains(id))
                {
                    return;
                }
            }
            StatusEvent?.Invoke(null, new StatusEventArgs { Status = status, IdString = id, ErrorText = text, Progress = progress });
        }

        private static void Write(string level, string text)
        {
            try
            {
                lock (FileLock)
                {
                    File.AppendAllText(Path.Combine(FolderManager.LocalDirectory, "CloudTransfer.log"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + level + " " + text + Environment.NewLine);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }

    /// <summary>
    /// The translations of the user interface: setParameters(language, folder) reads the file
    /// folder/language.lng ("key=text" lines); a key with no translation is shown as it is.
    /// </summary>
    public static class Translator
    {
        private static Dictionary<string, string> _texts = new Dictionary<string, string>();

        public static void setParameters(string language, string folder)
        {
            var texts = new Dictionary<string, string>();
            string file = Path.Combine(folder ?? string.Empty, (language ?? string.Empty) + ".lng");
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    int separator = line.IndexOf('=');
                    if (separator > 0)
                    {
                        texts[line.Substring(0, separator)] = line.Substring(separator + 1);
                    }
                }
            }
            _texts = texts;
        }

        public static string GetTrad(string key)
        {
            string text;
            return key != null && _texts.TryGetValue(key, out text) ? text : key;
        }
    }

    /// <summary>
    /// The folders of the application: LocalDirectory (the user's work folder: log, flags, lists)
    /// and ProgramDataMainPath (shared data).
    /// </summary>
    public static class FolderManager
    {
        public static readonly string LocalDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CloudTransfer");

        public static readonly string ProgramDataMainPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CloudTransfer");

        public static void Initialize()
        {
            Directory.CreateDirectory(LocalDirectory);
            try
            {
                Directory.CreateDirectory(ProgramDataMainPath);
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}

namespace CommonLogic.Const
{
    /// <summary>
    /// Kinds of status entries of an operation, as the log and the backup service report them.
    /// </summary>
    public enum ServiceEvent
    {
        undef,
        Event,
        message,
        status,
        progress,
        error,
        fatalError,
        aborted,
        paused,
        resumed,
        vmStarted,
        vmDestination,
        vmCompleted,
        fileName,
        fileSize,
        fileStarted,
        fileCompleted
    }
}

namespace CommonLogic.Enums
{
    public enum ServiceRemotePathReachability
    {
        NotReachable,
        Reachable,
        AccessDenied
    }
}
