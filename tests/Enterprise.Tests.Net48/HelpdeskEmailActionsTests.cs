using System;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The helpdesk mail accounts' page (configuration/HelpdeskEmail/HelpdeskEmailActions.aspx: 066's precompiled page on
    /// LS.CF.HelpdeskEmailActions.Load) against the SQL Server stand-in: its dialog saves the account the service's mail
    /// code reads (zp.helpdeskEmailAccounts), shows it for editing and tests it by the errors the service recorded.
    /// </summary>
    [Collection(ConsoleSite.Collection)]
    public class HelpdeskEmailActionsTests
    {
        private const string Page = "/configuration/HelpdeskEmail/HelpdeskEmailActions.aspx";
        private readonly ConsoleSite _site;

        public HelpdeskEmailActionsTests(ConsoleSite site)
        {
            _site = site;
        }

        [Fact]
        public void TheAccountDialogSavesTheAccountForTheServiceAndShowsItForEditing()
        {
            string name = "Support " + Guid.NewGuid().ToString("N").Substring(0, 8);
            string saved = _site.Fetch(Page + "?action=saveemailaccount", "displayname=" + Uri.EscapeDataString(name) +
                "&address=support%40console.test&protocol=2&mailserver=imap.console.test&serverport=993&ssl=2&authentication=on&username=sup" +
                "&password=Secret1&archivefolder=Archive&ignoredfolder=Junk&protocol2=1&SMTPserver=smtp.console.test&SMTPport=587&ssl2=1");
            int id = Convert.ToInt32(_site.Sql("SELECT AccountId FROM zp.helpdeskEmailAccounts WHERE DisplayName = @p0", name));
            try
            {
                Assert.Contains("\"ReturnValue\":" + id, saved);
                // The dialog's IMAP (2) and SMTP (1) are the service's IncomingMailProtocol.IMAP (0) and OutgoingMailProtocol.SMTP (2).
                Assert.Equal("0/2/2/993/587/Junk", _site.Sql("SELECT CONCAT(ProtocolIncoming, '/', ProtocolOutgoing, '/', SslIncoming, '/', PortIncoming, '/', Port, '/', TrashFolder) FROM zp.helpdeskEmailAccounts WHERE AccountId = @p0", id));
                Assert.NotEqual("Secret1", _site.Sql("SELECT PasswordIncoming FROM zp.helpdeskEmailAccounts WHERE AccountId = @p0", id));

                string dialog = _site.Fetch(Page + "?action=editemailaccount&id=" + id);
                Assert.Contains("id=\"addemailaccountfrm\"", dialog);
                Assert.Matches("value=\"" + name + "\"[^>]*name=\"displayname\"", dialog);
                Assert.Matches("value=\"smtp.console.test\"[^>]*name=\"SMTPserver\"", dialog);
                Assert.Matches("id=\"authentication\"[^>]*checked", dialog);

                // An edit without a password keeps the stored one.
                object password = _site.Sql("SELECT PasswordIncoming FROM zp.helpdeskEmailAccounts WHERE AccountId = @p0", id);
                _site.Fetch(Page + "?action=saveemailaccount", "id=" + id + "&displayname=" + Uri.EscapeDataString(name) +
                    "&address=support%40console.test&protocol=1&mailserver=pop.console.test&serverport=995&nooutgoingmail=on");
                Assert.Equal("1/1/" + password, _site.Sql("SELECT CONCAT(ProtocolIncoming, '/', CAST(NoOutgoing AS int), '/', PasswordIncoming) FROM zp.helpdeskEmailAccounts WHERE AccountId = @p0", id));

                _site.Fetch(Page + "?action=deleteemailaccount", "id=" + id);
                Assert.Null(_site.Sql("SELECT AccountId FROM zp.helpdeskEmailAccounts WHERE AccountId = @p0", id));
            }
            finally
            {
                _site.Sql("DELETE FROM zp.helpdeskEmailAccounts WHERE AccountId = @p0", id);
            }
        }

        [Fact]
        public void TheDialogRefusesAnAccountWithoutAPortForItsMailServer()
        {
            string name = "No port " + Guid.NewGuid().ToString("N").Substring(0, 8);
            string answer = _site.Fetch(Page + "?action=saveemailaccount", "displayname=" + Uri.EscapeDataString(name) +
                "&address=a%40console.test&protocol=2&mailserver=imap.console.test&serverport=&nooutgoingmail=on");
            Assert.Contains("\"Error\":true", answer);
            Assert.Null(_site.Sql("SELECT AccountId FROM zp.helpdeskEmailAccounts WHERE DisplayName = @p0", name));
        }

        [Fact]
        public void TheAccountTestListsTheAccountsWhoseCredentialsTheServiceFoundRefused()
        {
            string name = "Refused " + Guid.NewGuid().ToString("N").Substring(0, 8);
            int id = Convert.ToInt32(_site.Sql(@"INSERT INTO zp.helpdeskEmailAccounts (SMTPServer, Server, Address, DisplayName, Port, PortIncoming, ProtocolIncoming,
                ArchiveFolder, TrashFolder, LastChanged, NoIncoming, NoOutgoing, ProtocolOutgoing, LastIncomingError)
                VALUES ('smtp.console.test', 'imap.console.test', 'r@console.test', @p0, 25, 143, 0, '', '', GETDATE(), 0, 0, 2, 6); SELECT SCOPE_IDENTITY()", name));
            try
            {
                string answer = _site.Fetch(Page + "?action=testemailaccounts&onlyerrors=1&id=" + id);
                Assert.Contains("[\"" + name + "\",\"imap.console.test:143\",\"smtp.console.test:25\",\"" + id + "\",\"1\",\"[lost: mail error 6]\",\"1\"]", answer);
            }
            finally
            {
                _site.Sql("DELETE FROM zp.helpdeskEmailAccounts WHERE AccountId = @p0", id);
            }
        }
    }
}
