using System;
using System.Collections.Generic;
using System.Text;
using Rebex.Net;
using Rebex.TerminalEmulation;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Runs a command through Rebex.Net.Ssh against the OpenSSH server that tests/ssh/start-sshd.sh starts.
    /// </summary>
    public class SshTests
    {
        private static string Setting(string name)
        {
            string value = Environment.GetEnvironmentVariable(name);
            Assert.False(string.IsNullOrEmpty(value), name + " is not set (run tests/ssh/start-sshd.sh first).");
            return value;
        }

        [Fact]
        public void RunCommand_ReturnsCommandOutput()
        {
            int port = int.Parse(Setting("ENTERPRISE_SSH_PORT"));
            string user = Setting("ENTERPRISE_SSH_USER");
            string password = Setting("ENTERPRISE_SSH_PASSWORD");
            string marker = "marker-" + Guid.NewGuid().ToString("N");

            using (var ssh = new Ssh())
            {
                ssh.Timeout = 30000;
                ssh.Connect("127.0.0.1", port);
                ssh.Login(user, password);

                string output = ssh.RunCommand("echo " + marker);

                Assert.Equal(marker, output.TrimEnd('\r', '\n'));
                ssh.Disconnect();
            }
        }

        [Fact]
        public void DetectKnownShell_EchoingShell_EchoChunkEndsAtMarker()
        {
            // An echoing shell whose echo of each command arrives in pieces, one ending right
            // after the exit marker.
            var channel = new EchoingShellChannel();
            var shell = new DetectingShell(channel) { Timeout = 5000 };

            Assert.Null(Record.Exception(() => shell.Detect()));
        }

        private class DetectingShell : Shell
        {
            public DetectingShell(ShellChannel channel) : base(channel) { }

            public void Detect() { DetectKnownShell(); }
        }

        /// <summary>
        /// Echoes each command line, then runs it: "echo X" prints X ($? as 0, $0 as -bash), anything else prints nothing.
        /// </summary>
        private class EchoingShellChannel : ShellChannel
        {
            private readonly Queue<byte[]> chunks = new Queue<byte[]>();
            private readonly StringBuilder line = new StringBuilder();

            public override ShellChannelOptions Options => ShellChannelOptions.Shell;
            public override int Available => chunks.Count > 0 ? chunks.Peek().Length : 0;
            public override bool Connected => true;
            public override int TerminalWidth => 80;
            public override int TerminalHeight => 25;
            public override ShellChannelState GetConnectionState() => ShellChannelState.Connected;
            public override PollResult Poll(int microSeconds) => chunks.Count > 0 ? PollResult.DataAvailable : PollResult.NoData;
            public override void SetTerminalSize(int width, int height) { }
            public override void Close() { }

            public override int Receive(byte[] buffer, int offset, int count)
            {
                byte[] chunk = chunks.Dequeue();
                Array.Copy(chunk, 0, buffer, offset, chunk.Length);
                return chunk.Length;
            }

            public override int Send(byte[] buffer, int offset, int count)
            {
                line.Append(Encoding.ASCII.GetString(buffer, offset, count));
                string text = line.ToString();
                int end = text.IndexOf('\n');
                if (end < 0) return count;
                line.Remove(0, end + 1);
                string command = text.Substring(0, end);

                int split = command.IndexOf("-:", StringComparison.Ordinal);
                if (split < 0)
                {
                    Add(command + "\n");
                }
                else
                {
                    Add(command.Substring(0, 2));
                    Add(command.Substring(2, split));
                    Add(command.Substring(split + 2) + "\n");
                }
                var output = new StringBuilder();
                foreach (string part in command.Split(new[] { " ; " }, StringSplitOptions.None))
                {
                    if (part.StartsWith("echo ", StringComparison.Ordinal) && !part.EndsWith(">&2", StringComparison.Ordinal))
                        output.Append(part.Substring(5).Replace("$?", "0").Replace("$0", "-bash")).Append('\n');
                    else if (part == "echo 0 >&2")
                        output.Append("0\n");
                }
                if (output.Length > 0) Add(output.ToString());
                return count;
            }

            private void Add(string text) { chunks.Enqueue(Encoding.ASCII.GetBytes(text)); }
        }
    }
}
