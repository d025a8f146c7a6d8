using System;
using System.IO;
using System.Text;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The legacy Begin/End extensions of Rebex.Net.Smtp against a minimal in-process SMTP listener that keeps what it receives.
    /// </summary>
    public class RebexLegacySmtpTests
    {
        [Fact]
        public void BeginEndSend_DeliversMessage()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            var received = new System.Collections.Generic.List<string>();
            var server = System.Threading.Tasks.Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                using (var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
                {
                    writer.WriteLine("220 test ready");
                    bool data = false;
                    for (string line; (line = reader.ReadLine()) != null;)
                    {
                        received.Add(line);
                        if (data) { if (line == ".") { data = false; writer.WriteLine("250 queued"); } continue; }
                        string verb = line.Split(' ')[0].ToUpperInvariant();
                        writer.WriteLine(verb == "DATA" ? "354 go ahead" : verb == "QUIT" ? "221 bye" : "250 ok");
                        data = verb == "DATA";
                        if (verb == "QUIT") break;
                    }
                }
            });

            using (var smtp = new Rebex.Net.Smtp())
            {
                int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
                Rebex.Legacy.SmtpExtensions.EndConnect(smtp, Rebex.Legacy.SmtpExtensions.BeginConnect(smtp, "127.0.0.1", port, null, null));
                IAsyncResult send = Rebex.Legacy.SmtpExtensions.BeginSend(smtp, "a@example.com", "b@example.com", "Legacy subject", "Body text", null, null);
                Rebex.Legacy.SmtpExtensions.EndSend(smtp, send);
                Rebex.Legacy.SmtpExtensions.EndDisconnect(smtp, Rebex.Legacy.SmtpExtensions.BeginDisconnect(smtp, null, null));
            }
            Assert.True(server.Wait(30000));
            listener.Stop();

            Assert.Contains("RCPT TO:<b@example.com>", received);
            Assert.Contains("Subject: Legacy subject", received);
        }

        [Fact]
        public void RtfConverterWritesFormattedTextAsXhtml()
        {
            // the converter is internal to the library: reached through its type name
            var convert = typeof(Rebex.Mail.MailMessage).Assembly.GetType("Rebex.Mail.Rtf.Rtf2Html").GetMethod("Convert");
            string rtf = @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}{\colortbl;\red255\green0\blue0;}\pard\f0 Plain \b bold\b0 \cf1 red\cf0  a<b\par}";

            string html = (string)convert.Invoke(null, new object[] { rtf });

            Assert.Contains("<span style=\"font-family:Arial;font-weight:bold;\">bold</span>", html);
            Assert.Contains("<span style=\"font-family:Arial;color:#FF0000;\">red</span>", html);
            Assert.Contains("a&lt;b</span><br/>", html);
        }
    }
}
