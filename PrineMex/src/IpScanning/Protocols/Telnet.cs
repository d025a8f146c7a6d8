using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using PrineMex.Logging;

namespace PrineMex.IpScanning.Protocols
{
    public static class Telnet
    {
        /// <summary>
        /// Retrieves an initial message from an ip address, if available.
        /// </summary>
        /// <param name="ip">The ip address to search on.</param>
        /// <param name="port">The port on which to search for a telnet banner.</param>
        /// <param name="logSection">Optional LogSection. Use when logging information (system info) from telnet banner.</param>
        /// <returns>
        /// Returns a string with the first line of the telnet banner.
        /// This banner commonly begins with a login prompt so the banner is often retrieved
        /// by skipping the first line and retrieving the sysInfo string from the following line(s).
        /// Example: Banner.Split(Environment.NewLine.ToArray(), 2)
        /// </returns>
        [CLSCompliant(false)]
        public static string GetTelnetBanner(string ip, int port = 23, LogSection? logSection = null)
        {
            // Caps the whole banner read at two minutes; cancellation is checked before each
            // stream pass and each byte.
            using var cancellationTokenSource = new CancellationTokenSource(TimeSpan.FromMinutes(2));

            var sb = new StringBuilder();

            try
            {
                using var tcpClient = new TcpClient(ip, port);

                // A missing endpoint throws from the constructor and is swallowed below, returning
                // an empty string rather than null.
                if (!tcpClient.Connected) return null;

                // Wait for the connection
                Thread.Sleep(100);

                // Keeps reading while data keeps arriving within roughly 100 ms; a longer pause
                // from the server ends the banner.
                do
                {
                    // If the cancellation has been requested, throw an OperationCanceledException
                    cancellationTokenSource.Token.ThrowIfCancellationRequested();

                    ProcessStream(tcpClient, sb, cancellationTokenSource.Token);

                    // Wait for the possible next byte
                    Thread.Sleep(100);
                } while (tcpClient.Available > 0);
            }
            // Catch cancellation exception
            catch (OperationCanceledException)
            {
                // On timeout, text read so far is still returned.
                if (logSection.HasValue)
                {
                    Logger.LogSection(logSection.Value, LogLevel.Error,
                        $"GetTelnetBanner timed out after {2} minutes.");
                }
            }
            catch
            {
                // ignored
            }

            return sb.ToString();
        }

        /// <summary>
        /// Reads only bytes already available, so it never blocks waiting for more; the 30 second
        /// timeouts bound each read and each reply write.
        /// </summary>
        private static void ProcessStream(TcpClient tcpClient, StringBuilder sb,
            CancellationToken cancellationToken)
        {
            if (tcpClient == null) return;

            while (tcpClient.Available > 0)
            {
                cancellationToken.ThrowIfCancellationRequested();

                var networkStream = tcpClient.GetStream();

                // Timeout in case of connection loss
                networkStream.ReadTimeout = 30000;
                networkStream.WriteTimeout = 30000;

                var currentByte = networkStream.ReadByte();
                if (currentByte == -1) continue;

                // 255 is IAC, the start of a telnet command; other bytes are banner text, one char
                // per byte.
                if (currentByte == 255)
                {
                    var serverCommand = networkStream.ReadByte();
                    // A stream ending mid-command stops this pass without appending anything.
                    if (serverCommand == -1) return;

                    HandleTelnetSequence(serverCommand, sb, networkStream);
                }
                else
                {
                    sb.Append((char)currentByte);
                }
            }
        }

        /// <summary>
        /// Answers option negotiation so the server goes on to send its greeting; unknown commands
        /// are ignored and their bytes are skipped.
        /// </summary>
        private static void HandleTelnetSequence(int serverCommand, StringBuilder sb, Stream networkStream)
        {
            switch (serverCommand)
            {
                // WILL, WONT, DO, DONT
                case 251:
                case 252:
                case 253:
                case 254:
                {
                    // Get byte related to server command
                    var data = networkStream.ReadByte();
                    if (data == -1) return;

                    byte answerCommand;
                    // Option 3 is accepted, every other option refused. For example, DO 3 is
                    // answered IAC WILL 3, and DO 1 is answered IAC WONT 1.
                    if (data == 3)
                    {
                        // I don't talk, I don't listen UNLESS the server asked to DO or WILL
                        answerCommand = (serverCommand == 253 ? (byte)251 /* I will */ : (byte)253 /* Please do */);
                    }
                    else
                    {
                        // I don't talk, but I will listen to what server has to say
                        // Refuse the STARTING stream
                        answerCommand = (serverCommand == 253 ? (byte)252 /* I won't */ : (byte)254 /* Please don't */);
                    }

                    // Acknowledgement sequence
                    networkStream.Write(new[] { (byte)255, answerCommand, (byte)data }, 0, 3);
                    break;
                }

                // If the IAC is followed by an IAC, the IAC was to be interpret as data
                case 255:
                {
                    // IAC IAC is an escaped 255 data byte, so a single 255 is appended.
                    sb.Append((char)serverCommand);
                    break;
                }
            }
        }
    }
}
