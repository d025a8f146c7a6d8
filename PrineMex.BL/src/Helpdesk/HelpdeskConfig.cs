/*
 * Holds the helpdesk's mail and ticket settings in memory for concurrent readers and writers.
 * Nearly every setting has a backing field guarded by its own private lock object. Each read or
 * write is atomic on its own, but a series of reads gives no consistent snapshot across settings.
 * Enumerable settings are copied into a new List on both set and get, and null is stored as an
 * empty list. The List-typed account settings hand out and keep the caller's reference instead. A
 * few settings share a lock, and the combined filter and the default folder need none.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using PrineMex.Domain.Helpdesk;
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.IBL.Helpdesk;
using PrineMex.Utilities.Credentials;

namespace PrineMex.BL.Helpdesk
{
    public class HelpdeskConfig : IHelpdeskConfig
    {
        /// <summary>
        /// Unless noted otherwise, each lock object guards exactly one backing field, so threads
        /// that touch different settings do not contend with each other.
        /// </summary>
        private readonly object _serverNameChanged = new object();
        private bool _serverNameChangedBool = false;
        /// <summary>
        /// A caller that reads this flag and then clears it takes the lock twice, so another thread
        /// can set the flag in between.
        /// </summary>
        public bool ServerNameChanged
        {
            get { lock (_serverNameChanged) { return _serverNameChangedBool; } }
            set { lock (_serverNameChanged) { _serverNameChangedBool = value; } }
        }

        //clientsAddEmail
        private readonly object _clientsAddEmail = new object();
        /// <summary>
        /// This flag and every other boolean setting in this class starts false until assigned.
        /// </summary>
        private bool _clientsAddEmailBool = false;
        public bool ClientsAddEmail
        {
            get { lock (_clientsAddEmail) { return _clientsAddEmailBool; } }
            set { lock (_clientsAddEmail) { _clientsAddEmailBool = value; } }
        }

        //useCustomFolder
        private readonly object _useCustomFolder = new object();
        private bool _useCustomFolderBool = false;
        public bool UseCustomFolder
        {
            get { lock (_useCustomFolder) { return _useCustomFolderBool; } }
            set { lock (_useCustomFolder) { _useCustomFolderBool = value; } }
        }

        //folderLogin
        private readonly object _folderLoginString = new object();
        /// <summary>
        /// Starts empty rather than null, unlike TicketIdPrefix, EmailFooter and
        /// InterfaceLinkHostName, which stay null until set.
        /// </summary>
        private string _folderLoginStringString = string.Empty;
        public string FolderLogin
        {
            get { lock (_folderLoginString) { return _folderLoginStringString; } }
            set { lock (_folderLoginString) { _folderLoginStringString = value; } }
        }

        //folderPass
        private readonly object _folderPass = new object();
        /// <summary>
        /// No copy is made: every caller gets the same SecureString instance. The field is null
        /// until assigned.
        /// </summary>
        private System.Security.SecureString _folderPassString;
        public System.Security.SecureString FolderPass
        {
            get { lock (_folderPass) { return _folderPassString; } }
            set { lock (_folderPass) { _folderPassString = value; } }
        }

        //rejectUnknownID
        private readonly object _rejectUnknownId = new object();
        private bool _rejectUnknownIdBool = false;
        public bool RejectUnknownId
        {
            get { lock (_rejectUnknownId) { return _rejectUnknownIdBool; } }
            set { lock (_rejectUnknownId) { _rejectUnknownIdBool = value; } }
        }

        //canNotAddClient
        private readonly object _canNotAddClient = new object();
        private bool _canNotAddClientBool = false;
        public bool CanNotAddClient
        {
            get { lock (_canNotAddClient) { return _canNotAddClientBool; } }
            set { lock (_canNotAddClient) { _canNotAddClientBool = value; } }
        }

        //canNotAddClientString
        private readonly object _canNotAddClientText = new object();
        private string _canNotAddClientTextString = string.Empty;
        public string CanNotAddClientText
        {
            get { lock (_canNotAddClientText) { return _canNotAddClientTextString; } }
            set { lock (_canNotAddClientText) { _canNotAddClientTextString = value; } }
        }

        //divider
        private readonly object _divider = new object();
        private string _dividerString = string.Empty;
        public string Divider
        {
            get { lock (_divider) { return _dividerString; } }
            set { lock (_divider) { _dividerString = value; } }
        }

        //dividerRegex
        private readonly object _dividerRegex = new object();
        private string _dividerRegexString = string.Empty;
        public string DividerRegex
        {
            get { lock (_dividerRegex) { return _dividerRegexString; } }
            set { lock (_dividerRegex) { _dividerRegexString = value; } }
        }

        //emailStyle
        private readonly object _emailStyle = new object();
        /// <summary>
        /// Defaults to EmailStyle.Plain.
        /// </summary>
        private EmailStyle _emailStyleString = EmailStyle.Plain;
        public EmailStyle EmailStyle
        {
            get { lock (_emailStyle) { return _emailStyleString; } }
            set { lock (_emailStyle) { _emailStyleString = value; } }
        }

        //canNotAddClientHtml
        private readonly object _canNotAddClientHtml = new object();
        private string _canNotAddClientHtmlString = string.Empty;
        public string CanNotAddClientHtml
        {
            get { lock (_canNotAddClientHtml) { return _canNotAddClientHtmlString; } }
            set { lock (_canNotAddClientHtml) { _canNotAddClientHtmlString = value; } }
        }

        //addNewClient
        private readonly object _addNewClient = new object();
        /// <summary>
        /// Starts at 1 and is stored as a plain int; this class checks no range.
        /// </summary>
        private int _addNewClientInt = 1;
        public int AddNewClient
        {
            get { lock (_addNewClient) { return _addNewClientInt; } }
            set { lock (_addNewClient) { _addNewClientInt = value; } }
        }

        //Timeout
        private readonly object _serverTimeout = new object();
        /// <summary>
        /// Defaults to 3000; this class enforces no unit or range.
        /// </summary>
        private int _serverTimeoutInt = 3000;
        public int Timeout
        {
            get { lock (_serverTimeout) { return _serverTimeoutInt; } }
            set { lock (_serverTimeout) { _serverTimeoutInt = value; } }
        }

        //TicketIdPrefix
        private readonly object _ticketIdPrefix = new object();
        private string _ticketIdPrefixString;
        public string TicketIdPrefix
        {
            get { lock (_ticketIdPrefix) { return _ticketIdPrefixString; } }
            set { lock (_ticketIdPrefix) { _ticketIdPrefixString = value; } }
        }

        //ShowInterfacelinks
        private readonly object _showInterfacelinks = new object();
        private bool _showInterfacelinksBool = false;
        public bool ShowInterfaceLinks
        {
            get { lock (_showInterfacelinks) { return _showInterfacelinksBool; } }
            set { lock (_showInterfacelinks) { _showInterfacelinksBool = value; } }
        }

        //emailFooter
        private readonly object _emailfooter = new object();
        private string _emailfooterString;
        public string EmailFooter
        {
            get { lock (_emailfooter) { return _emailfooterString; } }
            set { lock (_emailfooter) { _emailfooterString = value; } }
        }

        //ftType
        private readonly object _footerType = new object();
        /// <summary>
        /// Left unassigned, so it starts at the enum's zero value.
        /// </summary>
        private FooterTypeEnum _footerTypeString;
        public FooterTypeEnum FooterType
        {
            get { lock (_footerType) { return _footerTypeString; } }
            set { lock (_footerType) { _footerTypeString = value; } }
        }
        
        //interfaceLinkHostName
        private readonly object _interfaceLinkHostName = new object();
        private string _interfaceLinkHostNameString;
        public string InterfaceLinkHostName
        {
            get { lock (_interfaceLinkHostName) { return _interfaceLinkHostNameString; } }
            set { lock (_interfaceLinkHostName) { _interfaceLinkHostNameString = value; } }
        }

        //shouldGetIpAddress
        private readonly object _shouldGetIpAddress = new object();
        private bool _shouldGetIpAddressBool = false;
        public bool ShouldGetMailIpAdress
        {
            get { lock (_shouldGetIpAddress) { return _shouldGetIpAddressBool; } }
            set { lock (_shouldGetIpAddress) { _shouldGetIpAddressBool = value; } }
        }

        //disableNoteEmails
        private readonly object _disableNoteEmails = new object();
        private bool _disableNoteEmailsBool = false;
        public bool DisableNoteEmails
        {
            get { lock (_disableNoteEmails) { return _disableNoteEmailsBool; } }
            set { lock (_disableNoteEmails) { _disableNoteEmailsBool = value; } }
        }

        private readonly object _emailAccounts = new object();
        private IEnumerable<EmailAccount> _emailAccountsList = new List<EmailAccount>();
        public IEnumerable<EmailAccount> Accounts
        {
            // Getter and setter both copy into a new List, so enumerating the result is not
            // disturbed by a later set. The copy is shallow, so the EmailAccount objects
            // themselves are shared. Assigning null stores an empty list.
            get { lock (_emailAccounts) { return new List<EmailAccount>(_emailAccountsList); } }
            set { lock (_emailAccounts) { _emailAccountsList = value == null ? new List<EmailAccount>() : new List<EmailAccount>(value); } }
        }

        private readonly object _accountsEmail = new object();
        private List<string> _accountsEmailList = new List<string>();
        /// <summary>
        /// Unlike Accounts, the getter returns the stored list and the setter keeps the caller's
        /// reference, null included. Changes made through any holder's reference are seen by all
        /// holders without taking this lock.
        /// </summary>
        public List<string> AccountsEmail
        {
            get { lock (_accountsEmail) { return _accountsEmailList; } }
            set { lock (_accountsEmail) { _accountsEmailList = value; } }
        }

        private readonly object _accountsAliasEmail = new object();
        private List<EmailAccountAlias> _accountsAliasEmailList = new List<EmailAccountAlias>();
        /// <summary>
        /// Uses the same reference semantics as AccountsEmail: no copy on get or set, and null is
        /// accepted.
        /// </summary>
        public List<EmailAccountAlias> AccountsAliasEmail
        {
            get { lock (_accountsAliasEmail) { return _accountsAliasEmailList; } }
            set { lock (_accountsAliasEmail) { _accountsAliasEmailList = value; } }
        }

        private readonly object _accountsIncomingOutgoingEmail = new object();
        private List<string> _accountsIncomingOutgoingEmailList = new List<string>();
        public List<string> AccountsIncomingOutgoingEmail
        {
            get { lock (_accountsIncomingOutgoingEmail) { return _accountsIncomingOutgoingEmailList; } }
            set { lock (_accountsIncomingOutgoingEmail) { _accountsIncomingOutgoingEmailList = value; } }
        }

        /// <summary>
        /// Guarded by the _emailAccounts lock, which it shares with Accounts and PersonalAccount,
        /// rather than by a lock of its own. Null until assigned.
        /// </summary>
        private EmailAccount _defaultAccountInfo = null;

        public EmailAccount DefaultAccount
        {
            get { lock (_emailAccounts) { return _defaultAccountInfo; } }
            set { lock (_emailAccounts) { _defaultAccountInfo = value; } }
        }

        /// <summary>
        /// Starts as a constructed MailAddress, so it is not null before the first assignment. It
        /// shares the _emailAccounts lock.
        /// </summary>
        private Rebex.Mime.Headers.MailAddress _personalAccountInfo = new Rebex.Mime.Headers.MailAddress(string.Empty);

        public Rebex.Mime.Headers.MailAddress PersonalAccount
        {
            get { lock (_emailAccounts) { return _personalAccountInfo; } }
            set { lock (_emailAccounts) { _personalAccountInfo = value; } }
        }

        //blacklist-Filters
        private readonly object _blacklistFilters = new object();
        private IEnumerable<IMailFilter> _blacklistFiltersList = new List<IMailFilter>();
        /// <summary>
        /// Each filter list copies on get and on set, so a reader can enumerate its copy while
        /// another thread replaces the list. Null is stored as an empty list.
        /// </summary>
        public IEnumerable<IMailFilter> BlacklistFilters
        {
            get { lock (_blacklistFilters) { return new List<IMailFilter>(_blacklistFiltersList); } }
            set { lock (_blacklistFilters) { _blacklistFiltersList = value == null ? new List<IMailFilter>() : new List<IMailFilter>(value); } }
        }

        //attachment-Filters
        private readonly object _attachmentFilters = new object();
        private IEnumerable<IMailFilter> _attachmentFiltersList = new List<IMailFilter>();
        public IEnumerable<IMailFilter> AttachmentFilters
        {
            get { lock (_attachmentFilters) { return new List<IMailFilter>(_attachmentFiltersList); } }
            set { lock (_attachmentFilters) { _attachmentFiltersList = value == null ? new List<IMailFilter>() : new List<IMailFilter>(value); } }
        }

        //footer note filters
        private readonly object _footerAttachmentFilters = new object();
        private IEnumerable<IMailFilter> _footerAttachmentFiltersList = new List<IMailFilter>();
        public IEnumerable<IMailFilter> FooterAttachmentFilters
        {
            get { lock (_footerAttachmentFilters) { return new List<IMailFilter>(_footerAttachmentFiltersList); } }
            set { lock (_footerAttachmentFilters) { _footerAttachmentFiltersList = value == null ? new List<IMailFilter>() : new List<IMailFilter>(value); } }
        }

        //domain-Filters
        private readonly object _domainFilters = new object();
        private IEnumerable<IMailFilter> _domainFiltersList = new List<IMailFilter>();
        public IEnumerable<IMailFilter> DomainFilters
        {
            get { lock (_domainFilters) { return new List<IMailFilter>(_domainFiltersList); } }
            set { lock (_domainFilters) { _domainFiltersList = value == null ? new List<IMailFilter>() : new List<IMailFilter>(value); } }
        }

        //combined email body Filter
        private readonly IEmailFilterCombined _combinedBodyFilter = new EmailFilterCombined();
        public IEmailFilterCombined CombinedEmailFilter
        {
            get { return _combinedBodyFilter; }
        }

        //defaultTicketType
        private readonly object _defaultTicketType = new object();
        /// <summary>
        /// Defaults to 1, like DefaultTicketTypeTeam and DefaultLanguage.
        /// </summary>
        private int _defaultTicketTypeInt = 1;
        public int DefaultTicketType
        {
            get { lock (_defaultTicketType) { return _defaultTicketTypeInt; } }
            set { lock (_defaultTicketType) { _defaultTicketTypeInt = value; } }
        }

        //defaultTicketTypeteam
        private readonly object _defaultTicketTypeTeam = new object();
        private int _defaultTicketTypeTeamInt = 1;
        public int DefaultTicketTypeTeam
        {
            get { lock (_defaultTicketTypeTeam) { return _defaultTicketTypeTeamInt; } }
            set { lock (_defaultTicketTypeTeam) { _defaultTicketTypeTeamInt = value; } }
        }

        //defaultLanguage
        private readonly object _defaultLanguage = new object();
        private int _defaultLanguageInt = 1;
        public int DefaultLanguage
        {
            get { lock (_defaultLanguage) { return _defaultLanguageInt; } }
            set { lock (_defaultLanguage) { _defaultLanguageInt = value; } }
        }

        //userId
        private readonly object _buildInAdminUserId = new object();
        /// <summary>
        /// Also guards _buildInAdminAgentIdInt, so BuildInAdminUserId and BuildInAdminAgentId
        /// serialise against each other. Both start at 0.
        /// </summary>
        private int _buildInAdminUserIdInt = 0;
        public int BuildInAdminUserId
        {
            get { lock (_buildInAdminUserId) { return _buildInAdminUserIdInt; } }
            set { lock (_buildInAdminUserId) { _buildInAdminUserIdInt = value; } }
        }

        //agentId
        private int _buildInAdminAgentIdInt = 0;
        public int BuildInAdminAgentId
        {
            get { lock (_buildInAdminUserId) { return _buildInAdminAgentIdInt; } }
            set { lock (_buildInAdminUserId) { _buildInAdminAgentIdInt = value; } }
        }

        //reopenTicketStatus
        private readonly object _clientReplyTicketState = new object();
        /// <summary>
        /// Unassigned, so it starts at 0, unlike the other int defaults here.
        /// </summary>
        private int _clientReplyTicketStateInt;
        public int ClientReplyTicketState
        {
            get { lock (_clientReplyTicketState) { return _clientReplyTicketStateInt; } }
            set { lock (_clientReplyTicketState) { _clientReplyTicketStateInt = value; } }
        }

        // DefaultPriority
        private readonly object _defaultPriority = new object();
        /// <summary>
        /// Defaults to 2.
        /// </summary>
        private int _defaultPriorityInt = 2;
        public int DefaultPriority
        {
            get { lock (_defaultPriority) { return _defaultPriorityInt; } }
            set { lock (_defaultPriority) { _defaultPriorityInt = value; } }
        }

        //allowAttachments
        private readonly object _allowAttachments = new object();
        private bool _allowAttachmentsBool = false;
        public bool AllowAttachments
        {
            get { lock (_allowAttachments) { return _allowAttachmentsBool; } }
            set { lock (_allowAttachments) { _allowAttachmentsBool = value; } }
        }

        // DefaultFolder
        public string DefaultAttachmentsFolder
        {
            // Computed on every read from the executing assembly's directory, keeping the trailing
            // backslash: an assembly in C:\App gives C:\App\Helpdesk-Attachments\. If
            // GetDirectoryName returns null, the result is the relative Helpdesk-Attachments\. It
            // reads no mutable state, so no lock is taken.
            get { return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty, "Helpdesk-Attachments\\"); }
        }

        private readonly object _attachmentsFolder = new object();
        private string _attachmentsFolderString = string.Empty;
        /// <summary>
        /// Starts empty and is separate from DefaultAttachmentsFolder; this class does not
        /// substitute the default when it is empty.
        /// </summary>
        public string AttachmentsFolder
        {
            get { lock (_attachmentsFolder) { return _attachmentsFolderString; } }
            set { lock (_attachmentsFolder) { _attachmentsFolderString = value; } }
        }

        private readonly object _attachmentsFolderCredential = new object();
        /// <summary>
        /// Stored and returned by reference; null until assigned.
        /// </summary>
        private ICredential _attachmentsFolderCredentialCreaditial;
        public ICredential AttachmentsFolderCredential
        {
            get { lock (_attachmentsFolderCredential) { return _attachmentsFolderCredentialCreaditial; } }
            set { lock (_attachmentsFolderCredential) { _attachmentsFolderCredentialCreaditial = value; } }
        }

        //SpecialRules
        private readonly object _specialRules = new object();
        private IEnumerable<ISpecialRule> _specialRulesList = new List<ISpecialRule>();
        /// <summary>
        /// Copies on get and on set like the filter lists, with null stored as an empty list.
        /// </summary>
        public IEnumerable<ISpecialRule> SpecialRules
        {
            get { lock (_specialRules) { return new List<ISpecialRule>(_specialRulesList); } }
            set { lock (_specialRules) { _specialRulesList = value == null ? new List<ISpecialRule>() : new List<ISpecialRule>(value); } }
        }

        private readonly object _autoAssignEnabled = new object();
        private bool _autoAssignEnabledBool = false;
        public bool AutoAssignEnabled
        {
            get { lock (_autoAssignEnabled) { return _autoAssignEnabledBool; } }
            set { lock (_autoAssignEnabled) { _autoAssignEnabledBool = value; } }
        }

        private readonly object _autoAssignType = new object();
        /// <summary>
        /// Unassigned, so it starts at the enum's zero value.
        /// </summary>
        private AutoAssignTypeEnum _autoAssignTypeString;
        public AutoAssignTypeEnum AutoAssignType
        {
            get { lock (_autoAssignType) { return _autoAssignTypeString; } }
            set { lock (_autoAssignType) { _autoAssignTypeString = value; } }
        }

        //auto-assign: setting
        private readonly object _autoAssignLastRoundRobinAgent = new object();
        private int _autoAssignLastRoundRobinAgentInt = 0;
        /// <summary>
        /// Get and set take the lock separately, so moving the last agent on from its current value
        /// is not atomic across threads. It starts at 0.
        /// </summary>
        public int AutoAssignLastRoundRobinAgent
        {
            get { lock (_autoAssignLastRoundRobinAgent) { return _autoAssignLastRoundRobinAgentInt; } }
            set { lock (_autoAssignLastRoundRobinAgent) { _autoAssignLastRoundRobinAgentInt = value; } }
        }
    }
}
