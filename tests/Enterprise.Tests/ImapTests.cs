using System;
using Rebex.Net;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Reads the test message through Rebex.Net.Imap from the Dovecot server that tests/mail/start-dovecot.sh starts.
    /// </summary>
    public class ImapTests
    {
        private static string Setting(string name)
        {
            string value = Environment.GetEnvironmentVariable(name);
            Assert.False(string.IsNullOrEmpty(value), name + " is not set (run tests/mail/start-dovecot.sh first).");
            return value;
        }

        private static Imap OpenInbox()
        {
            var imap = new Imap();
            imap.Timeout = 30000;
            imap.Settings.SslAcceptAllCertificates = true;
            imap.Connect("127.0.0.1", int.Parse(Setting("ENTERPRISE_MAIL_IMAP_PORT")), SslMode.Explicit);
            imap.Login(Setting("ENTERPRISE_MAIL_USER"), Setting("ENTERPRISE_MAIL_PASSWORD"));
            imap.SelectFolder("INBOX");
            return imap;
        }

        [Fact]
        public void Imap_LoginSearchAndGet_ReadsMessageSubject()
        {
            using (Imap imap = OpenInbox())
            {

                ImapMessageCollection found = imap.Search(ImapSearchParameter.HasFlagsNoneOf(ImapMessageFlags.Deleted));
                Assert.Single(found);
                Assert.Equal(Setting("ENTERPRISE_MAIL_SUBJECT"), found[0].Subject);
                Assert.Equal(Setting("ENTERPRISE_MAIL_SUBJECT"), imap.GetMailMessage(found[0].UniqueId).Subject);
                imap.Disconnect();
            }
        }

        [Fact]
        public void Imap_SearchArrivedRange_IncludesUpperBoundDay()
        {
            using (Imap imap = OpenInbox())
            {

                // The test message arrived today: a range ending today must find it.
                DateTime today = DateTime.Now.Date;
                ImapMessageCollection found = imap.Search(ImapSearchParameter.Arrived(today.AddDays(-1), today));
                Assert.Single(found);
                imap.Disconnect();
            }
        }
    }
}
