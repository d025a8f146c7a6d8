using PrineMex.Domain.Helpdesk;
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.Utilities.Credentials;
using Rebex.Mime.Headers;
using System.Collections.Generic;
using System.Security;

namespace PrineMex.IBL.Helpdesk
{
    /// <summary>
    /// Configuration of the helpdesk feature
    /// </summary>
    public interface IHelpdeskConfig
    {
        /// <summary>
        /// Get-only, unlike most members of this interface.
        /// </summary>
        string DefaultAttachmentsFolder { get; }
        
        /// <summary>
        /// Indicates whether servername changed in the cached asserver information
        /// </summary>        
        bool ServerNameChanged { get; set; }
        /// <summary>
        /// Bool flag about adding emails for clients.
        /// </summary>
        bool ClientsAddEmail { get; set; }

        /// <summary>
        /// Gets a value indicating whether use a manual credential or default windows credential.
        /// </summary>
        /// <c>true</c> if choose otherwise
        /// <c>false</c>.
        bool UseCustomFolder { get; set; }
        /// <summary>
        /// Gets the folder login.
        /// IF OWN loggin is supplied, then Use Own Login will be true
        /// The FolderLogin/FolderPassword is used to create NETWORK PATH FOR ATTACHMENTS
        /// </summary>
        /// <c>Loging for web server</c>
        string FolderLogin { get; set; }

        /// <summary>
        /// Gets the folder password.
        /// The FolderLogin/FolderPassword is used to create NETWORK PATH FOR ATTACHMENTS
        /// </summary>
        /// <c>Password for web server</c>
        SecureString FolderPass { get; set; }

        /// <summary>
        /// Gets a value indicating whether [reject unknown id].
        /// When the ticketid is not found then
        ///   true    Reject mail
        ///   false   ADD as NEW ticket
        /// </summary>
        /// <c>true</c> if [to] [reject unknown id]; otherwise, <c>false</c>.
        bool RejectUnknownId { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance can not add client is configured.
        /// </summary>
        /// <c>true</c> if false;<c>false</c> otherwise.
        bool CanNotAddClient { get; set; }

        /// <summary>
        /// Gets the can not add client text.
        /// </summary>
        /// <c>can not add client text</c>.
        string CanNotAddClientText { get; set; }

        /// <summary>
        /// Gets the divider.
        /// </summary>
        /// <value>
        /// The divider.
        /// </value>
        string Divider { get; set; }

        /// <summary>
        /// Gets the divider regexp.
        /// </summary>
        /// <value>
        /// The divider regexp.
        /// </value>
        string DividerRegex { get; set; }

        /// <summary>
        /// Gets or sets the type of the email style a configuration.
        /// </summary>
        /// <c>The type of the email style a configuration.</c>
        EmailStyle EmailStyle { get; set; }


        /// <summary>
        /// Gets the can not add client HTML.
        /// </summary>
        /// <c>can not add client HTML</c>.
        string CanNotAddClientHtml { get; set; }

        /// <summary>
        /// Gets the type of the add new client.
        /// </summary>
        /// <c>Type of add new client</c>.
        int AddNewClient { get; set; }

        /// <summary>
        /// Gets the timeout.
        /// </summary>
        /// <c>Timeout value for email actions/connectiones</c>.
        int Timeout { get; set; }

        /// <summary>
        /// Gets the ticket id prefix.
        /// </summary>
        /// <c>Ticket id prefix used for recognition in incomming mails</c>.
        string TicketIdPrefix { get; set; }

        /// <summary>
        /// Gets a value indicating whether [show interface links in private notes].
        /// </summary>
        /// <c>true</c> if [show interface links in private notes]; otherwise, <c>false</c>.
        bool ShowInterfaceLinks { get; set; }

        /// <summary>
        /// Gets the email footer.
        /// </summary>
        /// <value>
        /// The email footer.
        /// </value>
        string EmailFooter { get; set; }

        /// <summary>
        /// Gets the type of the footer.
        /// </summary>
        /// <value>
        /// The type of the footer.
        /// </value>
        FooterTypeEnum FooterType { get; set; }

        /// <summary>
        /// Gets the name of the interface link host.
        /// </summary>
        /// <value>
        /// The name of the interface link host.
        /// </value>
        string InterfaceLinkHostName { get; set; }

        /// <summary>
        /// Gets the email ip adress.
        /// </summary>
        /// <value>
        /// Put the ip adress in the email to be able to forward to others
        /// </value>
        bool ShouldGetMailIpAdress { get; set; }

        /// <summary>
        /// Gets a value indicating whether [disable note emails].
        /// Used to disable mail processing for note emails and thus avoid looping emails
        /// </summary>
        /// <c>true</c> if [disable note emails]; otherwise, <c>false</c>.
        bool DisableNoteEmails { get; set; }

        /// <summary>
        /// Several address lists are kept alongside the accounts below.
        /// </summary>
        IEnumerable<EmailAccount> Accounts { get; set; }
        List<string> AccountsEmail { get; set; }

        List<EmailAccountAlias> AccountsAliasEmail { get; set; }

        List<string> AccountsIncomingOutgoingEmail { get; set; }
        EmailAccount DefaultAccount { get; set; }
        /// <summary>
        /// Nullable, so there may be no personal account.
        /// </summary>
        MailAddress? PersonalAccount { get; set; }

        /// <summary>
        /// The four filter sets are passed to the helpdesk filtering.
        /// </summary>
        IEnumerable<IMailFilter> BlacklistFilters { get; set; }

        IEnumerable<IMailFilter> AttachmentFilters { get; set; }

        IEnumerable<IMailFilter> FooterAttachmentFilters { get; set; }

        IEnumerable<IMailFilter> DomainFilters { get; set; }
        /// <summary>
        /// combination of helpdeskconfiguration:<seealso cref="EmailAccount" /> helpdeskemailfilter:<seealso cref="EmailFilter" />
        /// Provides a single source of truth for determining if an email is a email for the helpdesk feature
        /// </summary>
        IEmailFilterCombined CombinedEmailFilter { get;  }
        /// <summary>
        /// Ids and defaults for tickets, kept as plain ints.
        /// </summary>
        int DefaultTicketType { get; set; }
        int DefaultTicketTypeTeam { get; set; }
        int DefaultLanguage { get; set; }
        int BuildInAdminUserId { get; set; }
        int BuildInAdminAgentId { get; set; }
        int ClientReplyTicketState { get; set; }
        int DefaultPriority { get; set; }

        /// <summary>
        /// Indicates whether attachments are enabled in this configuration
        /// </summary>
        /// <value>
        /// <c>true</c> if attachments are enabled; otherwise, <c>false</c>.
        /// </value>
        bool AllowAttachments { get; set; }
        /// <summary>
        /// Restores the full path to where attachments of helpdesk tickets are stored
        /// </summary>
        string AttachmentsFolder { get; set; }
        /// <summary>
        /// Nullable, so the attachments folder may have no credential.
        /// </summary>
        ICredential? AttachmentsFolderCredential { get; set; }
        /// <summary>
        /// Special rules for the helpdesk.
        /// </summary>
        IEnumerable<ISpecialRule> SpecialRules { get; set; }

        /// <summary>
        ///     Indicates whether auto assign is enabled
        /// </summary>
        /// <value>
        ///   <c>true</c> if auto assign is enabled; otherwise, <c>false</c>.
        /// </value>
        bool AutoAssignEnabled { get; set; }

        /// <summary>
        ///     The way the auto assign works
        /// </summary>
        /// <value>
        ///     The type of the auto assign.
        /// </value>
        AutoAssignTypeEnum AutoAssignType { get; set; }

        /// <summary>
        ///     Round robin last agent
        /// </summary>
        /// <value>
        ///     The auto assign last round robin agent.
        /// </value>
        int AutoAssignLastRoundRobinAgent { get; set; }
    }
}
