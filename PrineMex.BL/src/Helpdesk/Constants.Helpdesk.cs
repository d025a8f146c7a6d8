namespace PrineMex.BL.Helpdesk;

/// <summary>
/// The names, texts and statements the helpdesk mail processing uses: the SQL of its automatic
/// assignment, notification and error updates (over the tables the other helpdesk statements use),
/// the columns it reads from their rows, the template placeholders it fills and the headers it
/// sets on automatic replies.
/// </summary>
internal static class Constants
{
    internal static class Helpdesk
    {
        public const string DefaultGroupName = "Default";
        public const string RootGroupName = "Root";

        // Automatic replies: "Precedence: bulk", "Auto-Submitted: auto-replied", "Importance: low".
        public const string PrecedenceBulk = "bulk";
        public const string AutoReplied = "auto-replied";
        public const string HeaderImportance = "low";

        public const string EmailBodyTag = "<body>";
        public const string StartEndEmailBodyTag = "</body>";

        public const string LogErrorSetCacheIncoming = "Could not read the Azure user of the incoming mail account";
        public const string LogRecipientCheckError = "Could not check the notification recipient";
        public const string LogAttachmentTicket = " Could not add the attachment of the ticket ";
        public const string StripHtmlAttributesError = "Could not strip the HTML attributes of the message: ";

        internal static class Headers
        {
            public const string Precedence = "Precedence";
            public const string AutoReplied = "Auto-Submitted";
            public const string Importance = "Importance";
            public const string AutoForwarded = "X-Auto-Forwarded";
        }

        /// <summary>The word for "agent" in the template's language (English 1, Swedish 24, German 30, French 34).</summary>
        internal static class Labels
        {
            public const string AgentName = "Agent";
            public const string AgentNameSwedish = "Handläggare";
            public const string AgentNameGerman = "Bearbeiter";
            public const string AgentNameFrench = "Technicien";
        }

        internal static class Regex
        {
            /// <summary>The attributes of HTML tags (style, class, ...), which a plain body leaves out.</summary>
            public const string RemoveAttributes = @"(?<=<[a-zA-Z][a-zA-Z0-9]*)\s+[^>]*?(?=/?>)";

            /// <summary>The template placeholders (matched ignoring case).</summary>
            internal static class Replace
            {
                public const string UserName = @"\{USERNAME\}";
                public const string AgentName = @"\{AGENTNAME\}";
                public const string UpdatorName = @"\{UPDATERNAME\}";
                public const string UserEmail = @"\{USEREMAIL\}";
                public const string Agentemail = @"\{AGENTEMAIL\}";
                public const string UpdatorEmail = @"\{UPDATEREMAIL\}";
                public const string TicketUserId = @"\{USERID\}";
                public const string TicketAgentId = @"\{AGENTID\}";
                public const string TicketUpdaterId = @"\{UPDATERID\}";
                public const string TicketNo = @"\{TICKETNR\}";
                public const string TicketStatus = @"\{TICKETSTATE\}";
                public const string TicketType = @"\{TICKETTYPE\}";
                public const string Subject = @"\{SUBJECT\}";
            }
        }

        internal static class QueryParameters
        {
            public const string TTypeId = "@TTypeId";
            public const string CheckShow = "@CheckShow";
            public const string LastRRAgentId = "@LastRRAgentId";
            public const string TeamId = "@TeamId";
            public const string ExAgentParameter = "@ex";
            public const string TicketTypeNameParameter = "@TicketTypeName";
            public const string TicketStateTranslatedName = "@TicketStateName";
            public const string Language = "@Language";
            public const string Group = "@Group";
            public const string NotificationId = "@NotificationId";
            public const string EventType = "@EventType";
            public const string TypeId = "@TypeId";
            public const string LastError = "@LastError";
            public const string AccountId = "@AccountId";
        }

        /// <summary>Columns of the rows the template, notification and attachment statements return.</summary>
        internal static class Columns
        {
            public const string LocalText = "LocalText";
            public const string StateLocalText = "StateLocalText";
            public const string Subject = "Subject";
            public const string UserName = "UserName";
            public const string Email = "Email";
            public const string TechAgentName = "TechAgentName";
            public const string TechEmail = "TechEmail";
            public const string UpdaterName = "UpdaterName";
            public const string UpdaterEmail = "UpdaterEmail";
            public const string RecipientType = "RecipientType";
            public const string NotifyEnabled = "NotifyEnabled";
            public const string NotifyOverride = "NotifyOverride";
            public const string ParentGroup = "ParentGroup";
            public const string NotificationId = "NotificationId";
            public const string EventType = "EventType";
            public const string TypeId = "TypeId";
            public const string AttContentId = "ContentId";
            public const string RealFilename = "RealFilename";
            public const string AttDescription = "Description";
            public const string AttMediaType = "MediaType";
        }

        /// <summary>Columns of the ticket row the templates read (agent- and user-facing names).</summary>
        internal static class ColumnNames
        {
            public const string Username = "UserName";
            public const string UpdatorName = "UpdaterName";
            public const string TicketTypeName = "TicketTypeName";
            public const string TicketTypeAgentName = "TicketTypeAgentName";
            public const string StateName = "StateName";
            public const string StateAgentName = "StateAgentName";
            public const string TechAgentName = "TechAgentName";
            public const string TechEmail = "TechEmail";
        }

        internal static class Queries
        {
            /// <summary>Quickest: the shown agent of the ticket type's teams with the fewest open tickets.</summary>
            public const string HauMagBarWa =
                "SELECT TOP 1 a.agentid FROM htblagents a INNER JOIN htblagentteam t ON t.agentid = a.agentid " +
                "INNER JOIN htbltickettypeteams tt ON tt.teamid = t.teamid " +
                "WHERE tt.tickettypeid = @TTypeId AND a.show = @CheckShow " +
                "ORDER BY (SELECT COUNT(*) FROM tblHelpdeskTicket h WHERE h.AgentId = a.agentid AND h.TicketState <> 1), a.agentid";

            /// <summary>
            /// Rotating: the next shown agent of the team after the last one chosen, else the first;
            /// the excluded agents' parameters are spliced in after each "(0".
            /// </summary>
            public const string HaRaRr =
                "SELECT TOP 1 agentid FROM (SELECT TOP 1 a.agentid, 0 AS o FROM htblagents a INNER JOIN htblagentteam t ON t.agentid = a.agentid " +
                "WHERE t.teamid = @TeamId AND a.show = @CheckShow AND a.agentid > @LastRRAgentId AND a.agentid NOT IN (0";
            public const string Hamr =
                ") ORDER BY a.agentid UNION ALL SELECT TOP 1 a.agentid, 1 AS o FROM htblagents a INNER JOIN htblagentteam t ON t.agentid = a.agentid " +
                "WHERE t.teamid = @TeamId AND a.show = @CheckShow AND a.agentid NOT IN (0";
            public const string Haamr = ") ORDER BY a.agentid) r ORDER BY o";

            public const string Rd1 =
                "SELECT l.name AS LocalText FROM htbltickettypesLang l INNER JOIN htbltickettypes t ON t.tickettypeid = l.tickettypeid " +
                "WHERE t.name = @TicketTypeName AND l.languageid = @Language";
            public const string Rd2 =
                "SELECT l.name AS StateLocalText FROM htblticketstatesLang l INNER JOIN htblticketstates s ON s.ticketstateid = l.ticketstateid " +
                "WHERE s.name = @TicketStateName AND l.languageid = @Language";

            public const string RecipientRootGroup =
                "SELECT RecipientType, NotifyEnabled, NotifyOverride, ParentGroup, NotificationId FROM HelpdeskNotificationRecipients " +
                "WHERE GroupName = @Group AND NotificationId = @NotificationId AND EventType = @EventType AND TypeId = @TypeId";
            public const string RecipientParentGroup = RecipientRootGroup;

            /// <summary>Records an incoming error on the account row; the current date expression goes between the two parts.</summary>
            public const string UpdateIncomingErrorStart = "UPDATE htblEmail_accounts SET error_status = @LastError, default_recurring_configuration = ";
            public const string UpdateIncomingErrorEnd = " WHERE id = @AccountId";
        }
    }
}
