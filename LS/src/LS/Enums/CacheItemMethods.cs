/*
 * Maps each CacheItem value to a fixed text through a read-only table, read with the
 * GetDescription extension method. The table is keyed and sorted by enum value, and every text is
 * returned exactly as written, casing included, for both the plain entries and the _lock entries.
 * Callers that use these texts get the same string for the same value on every call, because the
 * table never changes after the type is initialised.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LS.Enums
{
    public static class CacheItemMethods
    {
        /// <summary>
        /// SortedDictionary rejects duplicate keys, so listing a CacheItem twice makes the type
        /// initializer throw and leaves the class unusable for the rest of the process. The
        /// ReadOnlyDictionary wrapper makes any attempt to add, change or remove entries through
        /// this field throw NotSupportedException.
        /// </summary>
        internal static readonly IDictionary<CacheItem, string> CacheItemDescriptions = new ReadOnlyDictionary<CacheItem, string>(new SortedDictionary<CacheItem, string>
        {
            {CacheItem.Client, "clients"},
            {CacheItem.Agent, "agents"},
            {CacheItem.TicketType, "tickettypes"},
            {CacheItem.TicketState, "ticketstates"},
            {CacheItem.Priority, "priorities"},
            {CacheItem.Team, "teams"},
            {CacheItem.EventType, "eventtypes"},
            {CacheItem.KBCategory, "kbcategories"},
            {CacheItem.News, "news"},
            {CacheItem.HDCustomField, "hdcustomfields"},
            {CacheItem.KBArticle, "kbarticles"},
            {CacheItem.HDReport, "hdreports"},
            {CacheItem.HDShortcut, "hdshortcuts"},
            {CacheItem.HDSource, "hdsource"},
            {CacheItem.Event, "events"},
            {CacheItem.Languages, "languages"},
            {CacheItem.TemplateCategory, "templatecategories"},
            {CacheItem.Template, "templates"},

            {CacheItem.License, "License"},
            {CacheItem.TicketCustomField, "TicketCustomField"},
            {CacheItem.Ticketdescription, "Ticketdescription"},
            {CacheItem.TranslationContainer, "TranslationContainer"},
            {CacheItem.EmailTemplate, "EmailTemplate"},
            {CacheItem.AutomaticClosingRule, "AutomaticCLosingRule"},
            {CacheItem.AgentTeams, "AgentTeams"},
            {CacheItem.TeamMembers, "TeamMembers"},
            {CacheItem.WebUsers, "WebUsers"},
            {CacheItem.WebRoles, "WebRoles"},
            {CacheItem.CredentialMappings, "CredentialMappings"},
            {CacheItem.TerminateThreads, "TerminateThreads"},
            {CacheItem.RefreshThreads, "refreshThreads"},
            {CacheItem.SessionCount, "SessionCounts"},
            {CacheItem.ConnectionString, "ConnectionString"},
            {CacheItem.IsSqlServer, "IsSqlServer"},
            {CacheItem.SQLVersion, "SQLVersion"},
            {CacheItem.SQLLogging, "SQLLogging"},
            {CacheItem.WebVersion, "WebVersion"},
            {CacheItem.LoginReturn, "LoginReturn"},
            {CacheItem.IISVersion, "IISVersion"},
            {CacheItem.HDReport_lock, "hdreport_lock"},
            {CacheItem.TicketTypes_lock, "tickettypes_lock"},
            {CacheItem.TicketStates_lock, "ticketstates_lock"},
            {CacheItem.Teams_lock, "teams_lock"},
            {CacheItem.Priorities_lock, "priorities_lock"},
            {CacheItem.Eventtypes_lock, "eventtypes_lock"},
            {CacheItem.KBCategories_lock, "kbcategories_lock"},
            {CacheItem.News_lock, "news_lock"},
            {CacheItem.HDCustomfields_lock, "hdcustomfields_lock"},
            {CacheItem.KBArticles_lock, "kbarticles_lock"},
            {CacheItem.HDShortcuts_lock, "hdshortcuts_lock"},
            {CacheItem.TerminateThreads_lock, "TerminateThreads_lock"},
            {CacheItem.ErrorLog_lock, "ErrorLog_lock"},
            {CacheItem.SessionCounts_lock, "SessionCounts_lock"},
            {CacheItem.TemplateCategories_lock, "templatecategories_lock"},
            {CacheItem.Templates_lock, "templates_lock"},
            {CacheItem.ScanningMenuReports_lock, "scanningmenureports_lock"},
            {CacheItem.LoginReturn_lock, "LoginReturn_lock"},
            {CacheItem.Events_lock, "Events_lock"},
            {CacheItem.HDSource_lock, "HDSource_lock"},
            {CacheItem.TicketCustomField_lock, "TicketCustomField_lock"},
            {CacheItem.Ticketdescription_lock, "Ticketdescription_lock"},
            {CacheItem.EmailTemplates_lock, "EmailTemplates_lock"},
            {CacheItem.AutomaticClosingRules_lock, "AutomaticClosingRules_lock"},
        });
        /// <summary>
        /// Looks the value up with the indexer, so a CacheItem value not listed in the table throws
        /// KeyNotFoundException; every new enum member therefore needs its own entry above before
        /// this method can be called with it.
        /// </summary>
        public static string GetDescription(this CacheItem value)
        {
            return CacheItemDescriptions[value];
        }
    }
}
