using System;
using Rebex.Net;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Reads the test message through Rebex.Net.Pop3 from the Dovecot server that tests/mail/start-dovecot.sh starts.
    /// </summary>
    public class MailTests
    {
        private static string Setting(string name)
        {
            string value = Environment.GetEnvironmentVariable(name);
            Assert.False(string.IsNullOrEmpty(value), name + " is not set (run tests/mail/start-dovecot.sh first).");
            return value;
        }

        [Fact]
        public void Pop3_LoginAndRetrieve_ReadsMessageSubject()
        {
            int port = int.Parse(Setting("ENTERPRISE_MAIL_POP3_PORT"));

            using (var pop3 = new Pop3())
            {
                pop3.Timeout = 30000;
                pop3.Settings.SslAcceptAllCertificates = true;
                pop3.Connect("127.0.0.1", port, SslMode.Explicit);
                pop3.Login(Setting("ENTERPRISE_MAIL_USER"), Setting("ENTERPRISE_MAIL_PASSWORD"));

                Pop3MessageCollection list = pop3.GetMessageList(Pop3ListFields.FullHeaders);
                Assert.Single(list);
                Assert.Equal(Setting("ENTERPRISE_MAIL_SUBJECT"), list[0].Subject);
                Assert.Equal(Setting("ENTERPRISE_MAIL_SUBJECT"), pop3.GetMailMessage(list[0].SequenceNumber).Subject);
                pop3.Disconnect();
            }
        }
    }
}
