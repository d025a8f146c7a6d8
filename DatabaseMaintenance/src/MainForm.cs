/*
 * Shared, timestamped logging: each WriteLog call prepends the current time and writes through one
 * static listener on log.txt beside the executable, under LogLock.
 */
using System;
using System.Diagnostics;
using System.IO;

partial class MainForm
{
    private static readonly StreamWriter theSw = File.AppendText(AppDomain.CurrentDomain.BaseDirectory + "\\log.txt");
    public static TextWriterTraceListener LogListener = new TextWriterTraceListener(theSw);
    public static object LogLock = new object();

    public static void WriteLog(string text)
    {
        string formattedString = DateTime.Now.ToString() + Environment.NewLine + text;
        lock (LogLock)
        {
            try
            {
                // Flushing after every entry keeps the file current; write failures are ignored.
                LogListener.WriteLine(formattedString);
                LogListener.Flush();
            }
            catch { }
        }
    }

    public delegate void ErrorCallback(string message, int level = 0, string colorFont = "black");
}
