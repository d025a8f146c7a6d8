/*
 * Runs as a single-shot helper around a 32-bit native library that reports installed applications
 * as XML. A command-name argument runs the command at once and prints the result; any other
 * argument becomes the name of a named pipe on which the process serves exactly one client request
 * and then exits. A 60-second timer unblocks a server that never gets a client by connecting to
 * its own pipe and sending "Quit".
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;

namespace GarraLia.W32Wrapper
{
    enum Commands {SageSpain, Quit }

    class Program
    {
        private const int BufferSize = 16384;
        private static NamedPipeServerStream _pipeServer;
        private static string _pipeName;

        /// <summary>
        /// Native entry point that fills the caller's buffer; the returned string is not used by
        /// the code shown.
        /// </summary>
        [DllImport(@"x86\SPPGInfo.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern string SPPGInfo2XML(StringBuilder ApplicationsIntalled);

        [DllImport(@"x86\SPPGInfo.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int SPPGInfo2XMLRangeChecking(StringBuilder ApplicationsIntalled);

        static void Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("Bad parameter");
                return;
            }
            _pipeName = args[0];
            // Case-insensitive, so "sagespain" or "QUIT" run directly without any pipe being
            // created.
            if (Enum.TryParse(_pipeName, true, out Commands cmd))
            {
                Console.WriteLine(RunCommand(cmd));
                return;
            }

            try
            {
                // Fires once after 60000 ms and never repeats; disposing the timer when the using
                // block ends keeps it from firing after a normal finish.
                using (var timer = new Timer(TimerCallback, _pipeServer, 60000, Timeout.Infinite))
                {
                    var pipeSecurity = new PipeSecurity();
                    var identity = new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null);
                    // Grants read/write to authenticated users so clients running under other
                    // accounts can connect.
                    pipeSecurity.AddAccessRule(new PipeAccessRule(identity, PipeAccessRights.ReadWrite, AccessControlType.Allow));
                    _pipeServer = new NamedPipeServerStream(_pipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Message, PipeOptions.None, 4096, 4096, pipeSecurity);
                    var response = string.Empty;
                    Console.WriteLine($"Start listening on pipe '{_pipeName}'");
                    _pipeServer.WaitForConnection();
                    using (var reader = new StreamReader(_pipeServer))
                    {
                        // A line that names no command gets no reply; the process just falls
                        // through to cleanup.
                        if (Enum.TryParse(reader.ReadLine(), true, out cmd))
                        {
                            Console.WriteLine(string.Format("Receive command : {0}", cmd));
                            switch (cmd)
                            {
                                case Commands.SageSpain:
                                    response = SageDetector();
                                    break;

                                case Commands.Quit:
                                    // Returns without replying, which is how a timeout ends; the
                                    // finally block still disposes the pipe.
                                    return;
                            }
                            using (StreamWriter writer = new StreamWriter(_pipeServer))
                            {
                                writer.AutoFlush = true;
                                writer.Write(response);
                                Console.WriteLine("Response sent");
                            }
                        }
                    }
                }
            }
            catch (IOException e)
            {
                Console.WriteLine("ERROR: {0}",e.Message);
            }
            finally
            {
                _pipeServer?.Dispose();
            }
        }

        /// <summary>
        /// Quit has no direct-run action, so it yields an empty string and Main prints a blank
        /// line.
        /// </summary>
        private static string RunCommand(Commands cmd)
        {
            switch(cmd)
            {
                case Commands.SageSpain:
                    return SageDetector();
            }
            return string.Empty;
        }

        private static void TimerCallback(object state)
        {
            Console.WriteLine("Connection time out");
            using (var pipeClient = new NamedPipeClientStream(".", _pipeName, PipeDirection.InOut))
            {
                pipeClient.Connect(0);
                using (var writer = new StreamWriter(pipeClient))
                {
                    // WriteLine adds the line ending that the server's ReadLine waits for.
                    writer.WriteLine("Quit");
                }
            }
        }

        private static string SageDetector()
        {
            // Creates an empty builder with capacity 16384, which sets the size of the buffer
            // handed to the native call.
            var res = new StringBuilder(null, BufferSize);
            SPPGInfo2XML(res);
            return res.ToString();
        }
    }
}
