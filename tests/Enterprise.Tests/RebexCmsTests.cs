using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography.Pkcs;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// CMS signed and enveloped data of the Rebex library, written and read back through its own classes.
    /// </summary>
    public class RebexCmsTests
    {
        private static readonly byte[] Message = Encoding.ASCII.GetBytes("Inventory report for host 17");

        private static Certificate CreateCertificate()
        {
            using (RSA rsa = RSA.Create(2048))
            {
                var request = new CertificateRequest("CN=Rebex CMS test", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                using (X509Certificate2 certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1)))
                    return new Certificate(certificate.Export(X509ContentType.Pfx, "test"), "test");
            }
        }

        private static byte[] Sign(Certificate certificate)
        {
            var signed = new SignedData(new ContentInfo(Message));
            signed.SignerInfos.Add(new SignerInfo(certificate, SignatureHashAlgorithm.SHA256));
            signed.Sign();
            return signed.Encode();
        }

        private static SignedData Load(byte[] data)
        {
            return Assert.IsType<SignedData>(PkcsBase.Load(new MemoryStream(data), null, false));
        }

        [Fact]
        public void SignedMessage_LoadedBack_VerifiesWithItsCertificate()
        {
            SignedData loaded = Load(Sign(CreateCertificate()));

            SignatureValidationResult result = loaded.Validate();
            Assert.True(result.Valid, result.Status.ToString());
            Assert.Equal(Message, loaded.ContentInfo.ToArray());
            Assert.Equal(1, loaded.Certificates.Count);
        }

        [Fact]
        public void SignedMessage_ContentChanged_SignatureInvalid()
        {
            byte[] data = Sign(CreateCertificate());
            int at = data.AsSpan().IndexOf(Message);
            data[at] ^= 1;

            Assert.Equal(SignatureValidationStatus.InvalidSignature, Load(data).Validate().Status);
        }

        [Fact]
        public void CertificationRequest_SignedAndReadBack_Validates()
        {
            using (RSA rsa = RSA.Create(2048))
            {
                var subject = new DistinguishedName(new X500DistinguishedName("CN=host.example.com").RawData);
                var request = new CertificationRequest(subject, new PublicKeyInfo(rsa.ExportParameters(false)));
                var names = new SubjectAlternativeNameBuilder();
                names.AddDnsName("alt.example.com");
                request.CertificateExtensions.Add(new CertificateExtension("2.5.29.17", false, names.Build().RawData));
                request.Sign(rsa, SignatureHashAlgorithm.SHA256);
                byte[] data = request.Encode();

                var loaded = new CertificationRequest(data);
                Assert.True(loaded.Validate(subject));
                Assert.Equal(new[] { "alt.example.com" }, loaded.GetAlternativeHostnames());
                // .NET reads it as a PKCS#10 request (version 0) with a good signature
                Assert.Equal("CN=host.example.com", CertificateRequest.LoadSigningRequest(data, HashAlgorithmName.SHA256).SubjectName.Name);
            }
        }

        [Fact]
        public void EnvelopedMessage_DecryptsWithRecipientKey()
        {
            Certificate certificate = CreateCertificate();
            var enveloped = new EnvelopedData(new ContentInfo(Message));
            enveloped.RecipientInfos.Add(new KeyTransRecipientInfo(certificate));
            enveloped.Encrypt();
            byte[] data = enveloped.Encode();
            Assert.Equal(-1, data.AsSpan().IndexOf(Message));

            EnvelopedData loaded = Assert.IsType<EnvelopedData>(PkcsBase.Load(new MemoryStream(data), null, false));
            loaded.Decrypt(new CertificateStore(new[] { certificate }));

            Assert.Equal(Message, loaded.ContentInfo.ToArray());
        }
    }
    /// <summary>
    /// The legacy Begin/End extensions of Rebex.Net.Ssh against the OpenSSH server that tests/ssh/start-sshd.sh starts.
    /// </summary>
    public class RebexLegacySshTests
    {
        private static string Setting(string name)
        {
            string value = Environment.GetEnvironmentVariable(name);
            Assert.False(string.IsNullOrEmpty(value), name + " is not set (run tests/ssh/start-sshd.sh first).");
            return value;
        }

        [Fact]
        public void BeginEndRunCommand_ReturnsCommandOutput()
        {
            using (var ssh = new Rebex.Net.Ssh())
            {
                ssh.Timeout = 30000;
                Rebex.Legacy.SshExtensions.EndConnect(ssh, Rebex.Legacy.SshExtensions.BeginConnect(ssh, "127.0.0.1", int.Parse(Setting("ENTERPRISE_SSH_PORT")), null, null));
                Rebex.Legacy.SshExtensions.EndLogin(ssh, Rebex.Legacy.SshExtensions.BeginLogin(ssh, Setting("ENTERPRISE_SSH_USER"), Setting("ENTERPRISE_SSH_PASSWORD"), null, null));

                IAsyncResult run = Rebex.Legacy.SshExtensions.BeginRunCommand(ssh, "echo legacy-begin-end", null, null);

                Assert.Equal("legacy-begin-end", Rebex.Legacy.SshExtensions.EndRunCommand(ssh, run).TrimEnd('\r', '\n'));
                ssh.Disconnect();
            }
        }
    }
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
