/*
 * Runs a command locally through bash -c and returns only its standard output.
 */
using System.Diagnostics;

namespace Ralvorix.Scanning.Mac
{
    public class ShellHelper
    {
        public string RunCommand(string command)
        {
            //Escape quotes in command
            string escaped = command.Replace("\"", "\\\"");

            Process proc = new Process()
            {
                StartInfo = new ProcessStartInfo()
                {
                    FileName = "/bin/bash",
                    Arguments = $"-c \"{escaped}\"",
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                }
            };
            proc.Start();
            // Output is read to the end before waiting, so a full pipe buffer cannot stall the
            // child during WaitForExit; standard error is not captured.
            string result = proc.StandardOutput.ReadToEnd();
            proc.WaitForExit();

            return result;
        }
    }
}
