/*
 * Keeps application-wide lookup tables in the ASP.NET HttpRuntime cache, each stored under the
 * string CacheItemMethods.GetDescription returns for its CacheItem value. These include ticket
 * types, states, priorities, teams, agents, clients, templates and the license. FillCache loads
 * tables from their controllers and stores them through SetCacheItem. DeleteCacheItem stores
 * whatever a controller's delete call returns as the new table. GetItemFromCache reads one
 * attribute of one entry as a string and calls FillCache when the table is missing. For most
 * tables, filling and deleting run inside a lock on an object that is itself fetched from the
 * cache under a matching *_lock key, so those lock objects must already be cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LS.DAL;
using LS.Models;
using LS.Enums;
using System.Web;
using System.Web.Caching;
using System.Threading;
using LS.Exceptions;
using LS.Controllers.Helpdesk;

namespace LS.Controllers
{
    /// <summary>
    /// Static-only class with no fields of its own; all shared state lives in HttpRuntime.Cache, so
    /// every web request and background thread in the application domain sees the same tables.
    /// </summary>
    public class CacheController
    {
        /// <summary>
        /// Reloads each requested table in the order the keys appear; a repeated key is simply
        /// loaded again. Keys with no case in the switch, such as the *_lock keys, are skipped
        /// without a log entry. Nothing is returned, so a caller learns of a failure only through
        /// the log or through a missing or empty cache entry.
        /// </summary>
        public static void FillCache(List<CacheItem> keys, bool cachedSubResults = true)
        {
            // The outer catch mostly sees a failure of the Languages pre-fill or a null keys list;
            // in either case no key is processed at all.
            try
            {
                //Languages needs to be set first because some fill funcitons depend on it
                if (HttpRuntime.Cache[CacheItemMethods.GetDescription(CacheItem.Languages)] == null)
                    SetCacheItem(CacheItem.Languages, TranslationController.GetAllLanguages());

                // Each key gets its own try, so an exception while loading one table is logged and
                // the loop moves on to the next key.
                foreach (var key in keys)
                {
                    try
                    {
                        // Two shapes of case follow: locked ones that store an empty placeholder
                        // and then load with their own try, and unlocked ones that load directly
                        // and leave failures to the per-key catch.
                        switch (key)
                        {
                            case CacheItem.TicketType:
                                // The lock object is read from the cache under TicketTypes_lock,
                                // so it must have been stored there before this runs; lock on a
                                // null reference throws ArgumentNullException, which the per-key
                                // catch logs, and the table is left as it was. DeleteCacheItem
                                // takes the same object, so a reload and a delete of this table do
                                // not interleave while that lock entry is unchanged.
                                lock (GetFromCache(CacheItem.TicketTypes_lock)) {
                                    // If no table is cached yet, an empty dictionary goes in
                                    // first. If the controller call below then throws, readers
                                    // find this empty table instead of nothing, and
                                    // GetItemFromCache answers "" for every id rather than
                                    // triggering another fill.
                                    if (HttpRuntime.Cache[CacheItemMethods.GetDescription(CacheItem.TicketType)] == null)
                                        SetCacheItem(CacheItem.TicketType, new Dictionary<int, TicketType>());

                                    // On success the fresh table replaces the placeholder or the
                                    // earlier data; on failure whatever was cached before stays in
                                    // place.
                                    try
                                    {
                                        SetCacheItem(CacheItem.TicketType, TicketTypeController.GetTicketTypes());
                                    }
                                    catch (Exception e)
                                    {
                                        // The type check is an exact match, so CustomException
                                        // itself is silently dropped while any subclass of it is
                                        // still logged; the second argument labels the log entry.
                                        if (e.GetType() != typeof(CustomException))
                                            ErrorLogging.LogToFile(e, "GetTicketTypes");
                                    }
                                }
                                break;
                            // Same placeholder-then-load pattern, guarded by TicketStates_lock,
                            // with the table keyed by state id.
                            case CacheItem.TicketState:

                                lock (GetFromCache(CacheItem.TicketStates_lock)) {
                                    if (HttpRuntime.Cache[CacheItemMethods.GetDescription(CacheItem.TicketState)] == null)
                                        SetCacheItem(CacheItem.TicketState, new Dictionary<int, State>());


                                    try
                                    {
                                        SetCacheItem(CacheItem.TicketState, StateController.GetStates());
                                    }
                                    catch (Exception e)
                                    {
                                        if (e.GetType() != typeof(CustomException))
                                            ErrorLogging.LogToFile(e, "GetStates");
                                    }
                                }

                            break;
                            // Priorities use Priorities_lock; the placeholder's value type is
                            // written fully qualified as LS.Models.Priority.
                            case CacheItem.Priority:

                                lock (GetFromCache(CacheItem.Priorities_lock)) {
                                    if (HttpRuntime.Cache[CacheItemMethods.GetDescription(CacheItem.Priority)] == null)
                                        SetCacheItem(CacheItem.Priority, new Dictionary<int, LS.Models.Priority>());


                                    try
                                    {
                                        SetCacheItem(CacheItem.Priority, PriorityController.GetAllPriorities());
                                    }
                                    catch (Exception e)
                                    {
                                        if (e.GetType() != typeof(CustomException))
                                            ErrorLogging.LogToFile(e, "GetPriorities");
                                    }
                                }

                            break;
                            // Teams follow the same pattern under Teams_lock; GetItemFromCache
                            // later reads each team's Color, Name, Image and TicketTypes from this
                            // table.
                            case CacheItem.Team:

                                lock (GetFromCache(CacheItem.Teams_lock)) {
                                    if (HttpRuntime.Cache[CacheItemMethods.GetDescription(CacheItem.Team)] == null)
                                        SetCacheItem(CacheItem.Team, new Dictionary<int, LS.Models.Team>());


                                    try
                                    {
                                        SetCacheItem(CacheItem.Team, TeamController.GetTeams());
                                    }
                                    catch (Exception e)
                                    {
                                        if (e.GetType() != typeof(CustomException))
                                            ErrorLogging.LogToFile(e, "GetTeams");
                                    }
                                }

                            break;
                            // Event types are guarded by Eventtypes_lock; GetItemFromCache has no
                            // case for them, so they are read only through GetFromCache.
                            case CacheItem.EventType:

                                lock (GetFromCache(CacheItem.Eventtypes_lock)) {
                                    if (HttpRuntime.Cache[CacheItemMethods.GetDescription(CacheItem.EventType)] == null)
                                        SetCacheItem(CacheItem.EventType, new Dictionary<int, LS.Models.EventType>());


                                    try
                                    {
                                        SetCacheItem(CacheItem.EventType, EventTypeController.GetEventTypes());
                                    }
                                    catch (Exception e)
                                    {
                                        if (e.GetType() != typeof(CustomException))
                                            ErrorLogging.LogToFile(e, "GetEventTypes");
                                    }
                                }

                            break;
                            case CacheItem.KBCategory:

                                lock (GetFromCache(CacheItem.KBCategories_lock)) {
                                    if (HttpRuntime.Cache[CacheItemMethods.GetDescription(CacheItem.KBCategory)] == null)
                                        SetCacheItem(CacheItem.KBCategory, new Dictionary<int, LS.Models.KBCategory>());

                                    try
                                    {
                                        SetCacheItem(CacheItem.KBCategory, KBCategoryController.GetKBCategories());
                                    }
                                    catch (Exception e)
                                    {
                                        if (e.GetType() != typeof(CustomException))
                                            ErrorLogging.LogToFile(e, "GetKBCategories");
                                    }
                                }
                            break;

                            // News uses News_lock and the same placeholder rule, so a failed first
                            // load leaves an empty News table cached.
                            case CacheItem.News:

                                lock (GetFromCache(CacheItem.News_lock)) {
                                    if (HttpRuntime.Cache[CacheItemMethods.GetDescription(CacheItem.News)] == null)
                                        SetCacheItem(CacheItem.News, new Dictionary<int, LS.Models.News>());


                                    try
                                    {
                                        SetCacheItem(CacheItem.News, NewsController.GetNews());
                                    }
                                    catch (Exception e)
                                    {
                                        if (e.GetType() != typeof(CustomException))
                                            ErrorLogging.LogToFile(e, "GetNews");
                                    }
                                }

                            break;

                            // Custom fields are guarded by HDCustomfields_lock; in DeleteCacheItem
                            // the same table is replaced without taking any lock.
                            case CacheItem.HDCustomField:

                                lock (GetFromCache(CacheItem.HDCustomfields_lock)) {
                                    if (HttpRuntime.Cache[CacheItemMethods.GetDescription(CacheItem.HDCustomField)] == null)
                                        SetCacheItem(CacheItem.HDCustomField, new Dictionary<int, LS.Models.HDCustomField>());


                                    try
                                    {
                                        SetCacheItem(CacheItem.HDCustomField, HDCustomFieldController.GetAllCustomFields());
                                    }
                                    catch (Exception e)
                                    {
                                        if (e.GetType() != typeof(CustomException))
                                            ErrorLogging.LogToFile(e, "GetAllCustomFields");
                                    }
                                }

                                break;

                            case CacheItem.KBArticle:

                                lock (GetFromCache(CacheItem.KBArticles_lock)) {
                                    if (HttpRuntime.Cache[CacheItemMethods.GetDescription(CacheItem.KBArticle)] == null)
                                        SetCacheItem(CacheItem.KBArticle, new Dictionary<int, LS.Models.KBArticle>());


                                    try
                                    {
                                        SetCacheItem(CacheItem.KBArticle, KBArticleController.GetAllKBArticles());
                                    }
                                    catch (Exception e)
                                    {
                                        if (e.GetType() != typeof(CustomException))
                                            ErrorLogging.LogToFile(e, "GetKBArticles");
                                    }
                                }

                            break;

                            case CacheItem.HDReport:

                                lock (GetFromCache(CacheItem.HDReport_lock)) {
                                    if (HttpRuntime.Cache[CacheItemMethods.GetDescription(CacheItem.HDReport)] == null)
                                        SetCacheItem(CacheItem.HDReport, new Dictionary<int, LS.Models.HDReport>());


                                    try
                                    {
                                        SetCacheItem(CacheItem.HDReport, HDReportController.GetReports());
                                    }
                                    catch (Exception e)
                                    {
                                        if (e.GetType() != typeof(CustomException))
                                            ErrorLogging.LogToFile(e, "GetReports");
                                    }
                                }

                            break;

                            case CacheItem.HDShortcut:

                                lock (GetFromCache(CacheItem.HDShortcuts_lock)) {
                                    if (HttpRuntime.Cache[CacheItemMethods.GetDescription(CacheItem.HDShortcut)] == null)
                                        SetCacheItem(CacheItem.HDShortcut, new Dictionary<int, LS.Models.HDShortcut>());


                                    try
                                    {
                                        SetCacheItem(CacheItem.HDShortcut, HDShortcutController.GetShortcuts());
                                    }
                                    catch (Exception e)
                                    {
                                        if (e.GetType() != typeof(CustomException))
                                            ErrorLogging.LogToFile(e, "GetShortcuts");
                                    }
                                }
                            break;

                            // Unlocked cases (Client, Agent, HDSource, Event, Languages, WebRoles
                            // and CredentialMappings) store no placeholder and have no inner try.
                            // A failing load goes to the per-key catch, an earlier table stays
                            // cached, and a table never loaded stays absent, so GetItemFromCache
                            // will try to fill it again on its next read.
                            case CacheItem.Client:
                                SetCacheItem(CacheItem.Client, ClientController.GetClients());
                                CacheItemMethods.GetDescription(key);
                            break;
                            case CacheItem.Agent:
                                SetCacheItem(CacheItem.Agent, AgentController.GetAgents());
                                break;
                            case CacheItem.HDSource:
                                SetCacheItem(CacheItem.HDSource, HDSourceController.GetSources());
                                break;
                            // Events are cached first and only then marked processed. If
                            // GetAllEvents throws, SetAllProcessed is never reached; if
                            // SetAllProcessed throws, the new event table is already in the cache.
                            case CacheItem.Event:
                                SetCacheItem(CacheItem.Event, EventController.GetAllEvents());
                                EventController.SetAllProcessed();
                            break;

                            // Reloads unconditionally, unlike the pre-fill at the top, which only
                            // fills a missing entry; when Languages is among the keys and nothing
                            // was cached, the list is fetched twice in one call.
                            case CacheItem.Languages:
                                SetCacheItem(CacheItem.Languages, TranslationController.GetAllLanguages());
                            break;

                            // Template categories and templates each use their own lock object, so
                            // reloading one does not block the other.
                            case CacheItem.TemplateCategory:

                                lock (GetFromCache(CacheItem.TemplateCategories_lock)) {
                                    if (HttpRuntime.Cache[CacheItemMethods.GetDescription(CacheItem.TemplateCategory)] == null)
                                        SetCacheItem(CacheItem.TemplateCategory, new Dictionary<int, LS.Models.TemplateCategory>());

                                    try
                                    {
                                        SetCacheItem(CacheItem.TemplateCategory, TemplateCategoryController.GetTemplateCategories());
                                    }
                                    catch (Exception e)
                                    {
                                        if (e.GetType() != typeof(CustomException))
                                            ErrorLogging.LogToFile(e, "GetTemplateCategories");
                                    }
                                }
                            break;
                            case CacheItem.Template:

                                lock (GetFromCache(CacheItem.Templates_lock)) {
                                    if (HttpRuntime.Cache[CacheItemMethods.GetDescription(CacheItem.Template)] == null)
                                        SetCacheItem(CacheItem.Template, new Dictionary<int, LS.Models.Template>());

                                    try
                                    {
                                        SetCacheItem(CacheItem.Template, TemplateController.GetTemplates());
                                    }
                                    catch (Exception e)
                                    {
                                        if (e.GetType() != typeof(CustomException))
                                            ErrorLogging.LogToFile(e, "GetTemplates");
                                    }
                                }
                                break;
                            
                            // The license has its own try but no lock and no placeholder; a
                            // failure keeps any earlier license entry and is logged under the
                            // label "License".
                            case CacheItem.License:
                                try
                                {
                                    // A new LicenseController with a new ConfigRepository is built
                                    // for every fill, so no controller state carries over between
                                    // fills.
                                    LS.Controllers.LicenseController lc = new LS.Controllers.LicenseController(new LS.DAL.ConfigRepository());
                                    LS.License l = lc.CreateLicenseWithDbData();
                                    SetCacheItem(CacheItem.License, l);
                                }
                                catch (Exception e)
                                {
                                    if (e.GetType() != typeof(CustomException))
                                        ErrorLogging.LogToFile(e, "License");
                                }
                                break;

                            // Web roles and credential mappings are stored straight from their
                            // controllers, so a failure here reaches the per-key catch below.
                            case CacheItem.WebRoles:

                                SetCacheItem(CacheItem.WebRoles, WebroleController.GetWebRoles());
                                break;

                            case CacheItem.CredentialMappings:
                                SetCacheItem(CacheItem.CredentialMappings, CredentialMappingsController.GetCredentialMappings());
                                break;

                            case CacheItem.EmailTemplate:

                                lock (GetFromCache(CacheItem.EmailTemplates_lock)) {
                                    if (HttpRuntime.Cache[CacheItemMethods.GetDescription(CacheItem.EmailTemplate)] == null)
                                        SetCacheItem(CacheItem.EmailTemplate, new Dictionary<int, LS.Models.EmailTemplate>());

                                    try
                                    {
                                        SetCacheItem(CacheItem.EmailTemplate, EmailTemplateController.GetEmailTemplates());
                                    }
                                    catch (Exception e)
                                    {
                                        if (e.GetType() != typeof(CustomException))
                                            ErrorLogging.LogToFile(e, "GetEmailTemplates");
                                    }
                                }
                                break;

                            // Automatic closing rules use AutomaticClosingRules_lock and the same
                            // placeholder-then-load steps as the other locked tables.
                            case CacheItem.AutomaticClosingRule:

                                lock (GetFromCache(CacheItem.AutomaticClosingRules_lock))
                                {
                                    if (HttpRuntime.Cache[CacheItemMethods.GetDescription(CacheItem.AutomaticClosingRule)] == null)
                                        SetCacheItem(CacheItem.AutomaticClosingRule, new Dictionary<int, AutomaticClosingRule>());

                                    try
                                    {
                                        SetCacheItem(CacheItem.AutomaticClosingRule, AutomaticClosingRuleController.GetAutomaticClosingRules());
                                    }
                                    catch (Exception e)
                                    {
                                        if (e.GetType() != typeof(CustomException))
                                            ErrorLogging.LogToFile(e, "GetAutomaticCLosingRules");
                                    }
                                }
                                break;
                        }
                    }
                    catch (Exception ex) {
                        // Per-key handler for anything the cases did not catch themselves, logged
                        // with an empty label rather than the per-table labels used inside the
                        // locked cases.
                        if (ex.GetType() != typeof(CustomException))
                            ErrorLogging.LogToFile(ex,"");
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex, "");
            }
        }

        /// <summary>
        /// Returns the raw cached object for a key, or null when nothing is stored. Callers cast it
        /// to the type they expect, for example Dictionary&lt;int, Agent&gt; for CacheItem.Agent,
        /// and a different stored type makes that cast throw at the caller. FillCache and
        /// DeleteCacheItem also use it to fetch their lock objects.
        /// </summary>
        public static object GetFromCache(CacheItem type)
        {
            object value = null;
            try
            {
                value = HttpRuntime.Cache[CacheItemMethods.GetDescription(type)];
                // A missing entry is normal before the first fill, so it is written only at debug
                // level and null is returned.
                if (value == null) {
                    ErrorLogging.Debug("CacheController.GetFromCache(" + CacheItemMethods.GetDescription(type) + "): CacheItem is null for item: " + type.ToString());
                }
            }
            catch (ThreadAbortException)
            {
                // ResetAbort cancels the pending abort of the current thread so the caller keeps
                // running; value stays null unless the read finished before the abort arrived.
                System.Threading.Thread.ResetAbort();
            }
            catch (Exception e) {
                // Other failures are logged at error level, and the method returns whatever value
                // it had already read, usually null.
                if (e.GetType() != typeof(CustomException))
                    ErrorLogging.Error("CacheController.GetFromCache(" + CacheItemMethods.GetDescription(type) + ")",e);
            }
            return value;
        }

        /// <summary>
        /// Returns one attribute of one cached entry as a display string. It returns the
        /// attribute's value when found, "" when the id is not in the table, and "%%%" when the
        /// type or attribute has no case or anything throws. Example: (CacheItem.Priority,
        /// TranslationAttribute.Color, "3") gives priority 3's colour, or "" when there is no
        /// priority 3.
        /// </summary>
        public static string GetItemFromCache(CacheItem type, TranslationAttribute item, string id, WebUser user = null) {
            int parsedId;

            // The TryParse result is ignored. A null, empty or non-numeric id leaves parsedId at
            // 0, so "abc" looks up the entry with key 0 and returns "" unless such an entry
            // exists.
            int.TryParse(id, out parsedId);
            // Starts empty, which is what an unknown id yields; the Team case relies on this
            // because it has no else branch.
            string result = "";



            // A user passed in takes precedence; otherwise the current request's user is used. A
            // null user selects untranslated names and the non-agent view below. User.Current()
            // runs outside the try, so an exception from it reaches the caller.
            WebUser LoginUser;
            if (user != null) {
                LoginUser = user;
            } else {
                LoginUser = User.Current();
            }

            try {
                switch (type) {
                    case CacheItem.Agent:
                        // A missing table triggers a synchronous fill of only this type, followed
                        // by a second read. If the fill still stores nothing, the ContainsKey call
                        // below throws on null, and the catch turns that into "%%%".
                        Dictionary<int, Agent> Agents = (Dictionary<int, Agent>)GetFromCache(type);
                        if (Agents == null) {
                            CacheController.FillCache(new List<CacheItem>() { type });
                            Agents = (Dictionary<int, Agent>)GetFromCache(type);
                        }
                        if (Agents.ContainsKey(parsedId)) {
                            switch (item) {
                                case TranslationAttribute.Name:
                                    // Name, email, image, username, domain and id for an agent are
                                    // all read from the agent's linked Client record; only Active
                                    // belongs to the Agent itself.
                                    result = Agents[parsedId].Client.Name;
                                    break;
                                case TranslationAttribute.Email:
                                    result = Agents[parsedId].Client.Email;
                                    break;
                                case TranslationAttribute.Image:
                                    result = Agents[parsedId].Client.Image;
                                    break;
                                case TranslationAttribute.UserName:
                                    result = Agents[parsedId].Client.Username;
                                    break;
                                case TranslationAttribute.UserDomain:
                                    result = Agents[parsedId].Client.Userdomain;
                                    break;
                                case TranslationAttribute.UserID:
                                    result = Agents[parsedId].Client.ClientID.ToString();
                                    break;
                                case TranslationAttribute.Active:
                                    // bool.ToString yields "True" or "False", so callers compare
                                    // against those exact strings.
                                    result = Agents[parsedId].Active.ToString();
                                    break;
                                default:
                                    // Attributes without a case for this type, Color for example,
                                    // return "%%%" rather than "", which lets callers tell an
                                    // unsupported attribute from an unknown id.
                                    result = "%%%";
                                    break;
                            }
                        } else {
                            result = "";
                        }
                        break;
                    // Same lookup as for agents, but on the Client table directly; Client has no
                    // UserID or Active case, so those attributes return "%%%".
                    case CacheItem.Client:
                        Dictionary<int, Client> Clients = (Dictionary<int, Client>)GetFromCache(type);
                        if (Clients == null) {
                            CacheController.FillCache(new List<CacheItem>() { type });
                            Clients = (Dictionary<int, Client>)GetFromCache(type);
                        }
                        if (Clients.ContainsKey(parsedId)) {
                            switch (item) {
                                case TranslationAttribute.Name:
                                    result = Clients[parsedId].Name;
                                    break;
                                case TranslationAttribute.Email:
                                    result = Clients[parsedId].Email;
                                    break;
                                case TranslationAttribute.Image:
                                    result = Clients[parsedId].Image;
                                    break;
                                case TranslationAttribute.UserName:
                                    result = Clients[parsedId].Username;
                                    break;
                                case TranslationAttribute.UserDomain:
                                    result = Clients[parsedId].Userdomain;
                                    break;
                                default:
                                    result = "%%%";
                                    break;
                            }
                        } else {
                            result = "";
                        }
                        break;


                    case CacheItem.Priority:
                        Dictionary<int, Priority> Priorities = (Dictionary<int, Priority>)GetFromCache(type);
                        if (Priorities == null) {
                            CacheController.FillCache(new List<CacheItem>() { type });
                            Priorities = (Dictionary<int, Priority>)GetFromCache(type);
                        }
                        if (Priorities.ContainsKey(parsedId)) {
                            switch (item) {
                                case TranslationAttribute.Color:
                                    result = Priorities[parsedId].Color;
                                    break;
                                case TranslationAttribute.Name:
                                    // With a user, the name comes from GetNameTranslation in the
                                    // user's language; with no user, the stored Name is returned
                                    // unchanged.
                                    if (LoginUser != null) { result = Priorities[parsedId].GetNameTranslation(LoginUser.Lang); } else { result = Priorities[parsedId].Name; }
                                    break;
                                default:
                                    result = "%%%";
                                    break;
                            }
                        } else {
                            result = "";
                        }
                        break;
                    // A state may point to another state through ReplacementID. Non-agents and
                    // callers with no user see the replacement's colour and name instead of the
                    // state's own, while agents always see the state itself.
                    case CacheItem.TicketState:
                        Dictionary<int, State> States = (Dictionary<int, State>)GetFromCache(type);
                        if (States == null) {
                            CacheController.FillCache(new List<CacheItem>() { type });
                            States = (Dictionary<int, State>)GetFromCache(type);
                        }
                        if (States.ContainsKey(parsedId)) {
                            switch (item) {
                                case TranslationAttribute.Color:
                                    // Example: state 7 has ReplacementID 2 and a client asks for
                                    // Color, so parsedId becomes 2 and state 2's colour is
                                    // returned, while an agent gets state 7's. A ReplacementID of
                                    // 0 means no replacement. Only one hop is followed, and a
                                    // ReplacementID missing from the table throws
                                    // KeyNotFoundException, which ends in "%%%".
                                    if ((LoginUser == null || !LoginUser.IsAgent()) && States[parsedId].ReplacementID != 0) {
                                        parsedId = States[parsedId].ReplacementID;
                                    }
                                    result = States[parsedId].Color;
                                    break;
                                // The raw ReplacementID is returned to every caller, agent or not,
                                // with "0" meaning the state has no replacement.
                                case TranslationAttribute.ReplacementID:
                                    result = States[parsedId].ReplacementID.ToString();
                                    break;
                                case TranslationAttribute.Name:
                                    if ((LoginUser == null || !LoginUser.IsAgent()) && States[parsedId].ReplacementID != 0) {
                                        parsedId = States[parsedId].ReplacementID;
                                    }
                                    if (LoginUser != null) { result = States[parsedId].GetNameTranslation(LoginUser.Lang); } else { result = States[parsedId].Name; }
                                    break;
                                default:
                                    result = "%%%";
                                    break;
                            }
                        } else {
                            result = "";
                        }
                        break;
                    // Ticket types use the same replacement rule as states, applied to Color, Icon
                    // and Name; ReplacementID itself is returned unmapped.
                    case CacheItem.TicketType:
                        Dictionary<int, TicketType> TicketTypes = (Dictionary<int, TicketType>)GetFromCache(type);
                        if (TicketTypes == null) {
                            CacheController.FillCache(new List<CacheItem>() { type });
                            TicketTypes = (Dictionary<int, TicketType>)GetFromCache(type);
                        }
                        if (TicketTypes.ContainsKey(parsedId)) {
                            switch (item) {
                                case TranslationAttribute.Color:
                                    if ((LoginUser == null || !LoginUser.IsAgent()) && TicketTypes[parsedId].ReplacementID != 0) {
                                        parsedId = TicketTypes[parsedId].ReplacementID;
                                    }
                                    result = TicketTypes[parsedId].Color;
                                    break;

                                case TranslationAttribute.Icon:
                                    if ((LoginUser == null || !LoginUser.IsAgent()) && TicketTypes[parsedId].ReplacementID != 0) {
                                        parsedId = TicketTypes[parsedId].ReplacementID;
                                    }
                                    result = TicketTypes[parsedId].Icon;
                                    break;
                                case TranslationAttribute.ReplacementID:
                                    result = TicketTypes[parsedId].ReplacementID.ToString();
                                    break;
                                case TranslationAttribute.Name:
                                    if ((LoginUser == null || !LoginUser.IsAgent()) && TicketTypes[parsedId].ReplacementID != 0) {
                                        parsedId = TicketTypes[parsedId].ReplacementID;
                                    }
                                    if (LoginUser != null) { result = TicketTypes[parsedId].GetNameTranslation(LoginUser.Lang); } else { result = TicketTypes[parsedId].Name; }
                                    break;
                                default:
                                    result = "%%%";
                                    break;
                            }
                        } else {
                            result = "";
                        }
                        break;
                    // Teams have no replacement rule, and an unknown team id leaves result at its
                    // initial "".
                    case CacheItem.Team:
                        Dictionary<int, Team> Teams = (Dictionary<int, Team>)GetFromCache(type);
                        if (Teams == null) {
                            CacheController.FillCache(new List<CacheItem>() { type });
                            Teams = (Dictionary<int, Team>)GetFromCache(type);
                        }
                        if (Teams.ContainsKey(parsedId)) {
                            switch (item) {
                                case TranslationAttribute.Color:
                                    result = Teams[parsedId].Color;
                                    break;
                                case TranslationAttribute.TicketTypes:
                                    // TicketTypes is a dictionary on the team; its keys are joined
                                    // with commas in enumeration order, so keys 4 and 9 give "4,9"
                                    // and a team with none gives "".
                                    result = string.Join(",", Teams[parsedId].TicketTypes.Keys);
                                    break;
                                case TranslationAttribute.Name:
                                    if (LoginUser != null) { result = Teams[parsedId].GetNameTranslation(LoginUser.Lang); } else { result = Teams[parsedId].Name; }
                                    break;
                                case TranslationAttribute.Image:
                                    result = Teams[parsedId].Image;
                                    break;
                                default:
                                    result = "%%%";
                                    break;
                            }
                        }
                        break;


                    // Custom fields translate both Name and LabelText into the user's language,
                    // and fall back to the stored text when there is no user.
                    case CacheItem.HDCustomField:
                        Dictionary<int, HDCustomField> Customfields = (Dictionary<int, HDCustomField>)GetFromCache(type);
                        if (Customfields == null) {
                            CacheController.FillCache(new List<CacheItem>() { type });
                            Customfields = (Dictionary<int, HDCustomField>)GetFromCache(type);
                        }
                        if (Customfields.ContainsKey(parsedId)) {
                            switch (item) {
                                case TranslationAttribute.Name:
                                    if (LoginUser != null) { result = Customfields[parsedId].GetNameTranslation(LoginUser.Lang); } else { result = Customfields[parsedId].Name; }
                                    break;
                                case TranslationAttribute.LabelText:
                                    if (LoginUser != null) { result = Customfields[parsedId].GetLabelTextTranslation(LoginUser.Lang); } else { result = Customfields[parsedId].LabelText; }
                                    break;
                                default:
                                    result = "%%%";
                                    break;
                            }
                        } else {
                            result = "";
                        }
                        break;
                    // Reports expose only a Title, translated when a user is known; any other
                    // attribute returns "%%%".
                    case CacheItem.HDReport:
                        Dictionary<int, HDReport> reports = (Dictionary<int, HDReport>)GetFromCache(type);
                        if (reports == null) {
                            CacheController.FillCache(new List<CacheItem>() { type });
                            reports = (Dictionary<int, HDReport>)GetFromCache(type);
                        }
                        if (reports.ContainsKey(parsedId)) {
                            switch (item) {
                                case TranslationAttribute.Title:
                                    if (LoginUser != null) { result = reports[parsedId].GetTitleTranslation(LoginUser.Lang); } else { result = reports[parsedId].Title; }
                                    break;
                                default:
                                    result = "%%%";
                                    break;
                            }
                        } else {
                            result = "";
                        }
                        break;
                    // KB categories expose only Name, with the same translation rule as the other
                    // tables.
                    case CacheItem.KBCategory:
                        Dictionary<int, KBCategory> kbcategories = (Dictionary<int, KBCategory>)GetFromCache(type);
                        if (kbcategories == null) {
                            CacheController.FillCache(new List<CacheItem>() { type });
                            kbcategories = (Dictionary<int, KBCategory>)GetFromCache(type);
                        }

                        if (kbcategories.ContainsKey(parsedId)) {
                            switch (item) {
                                case TranslationAttribute.Name:
                                    if (LoginUser != null) { result = kbcategories[parsedId].GetNameTranslation(LoginUser.Lang); } else { result = kbcategories[parsedId].Name; }
                                    break;
                                default:
                                    result = "%%%";
                                    break;
                            }
                        } else {
                            result = "";
                        }
                        break;

                    // Types with no case here, such as News, Template or HDSource, cannot be read
                    // through this method and always return "%%%".
                    default:
                        result = "%%%";
                        break;
                }
            }
            catch {
                // Any exception becomes "%%%" without a log entry; this covers a failed refill, a
                // wrong cached type or a missing replacement id.
                result = "%%%";
            }

            return result;
        }
            

        /// <summary>
        /// Deletes record id through the controller for that table and stores whatever the Delete*
        /// call returns as the whole new cached table. GetItemFromCache casts that value to the
        /// table's dictionary type. Event, Languages, License, CredentialMappings,
        /// TemplateCategory, EmailTemplate and AutomaticClosingRule have no case, so for them the
        /// call does nothing.
        /// </summary>
        public static void DeleteCacheItem(CacheItem cacheitem, int id)
        {
            try
            {
                switch (cacheitem)
                {
                    case CacheItem.TicketType:

                        // Takes the same lock object as FillCache's TicketType case, so a delete
                        // cannot land between a reload's placeholder and its loaded data.
                        lock (GetFromCache(CacheItem.TicketTypes_lock)) {
                            SetCacheItem(CacheItem.TicketType, TicketTypeController.DeleteTicketType(id));
                        }

                        break;
                    case CacheItem.TicketState:

                        lock (GetFromCache(CacheItem.TicketStates_lock)) {
                            SetCacheItem(CacheItem.TicketState, StateController.DeleteState(id));
                        }

                        break;
                    case CacheItem.Priority:

                        lock (GetFromCache(CacheItem.Priorities_lock)) {
                            SetCacheItem(CacheItem.Priority, PriorityController.DeletePriority(id));
                        }

                        break;
                    case CacheItem.Team:

                        lock (GetFromCache(CacheItem.Teams_lock)) {
                            SetCacheItem(CacheItem.Team, TeamController.DeleteTeam(id));
                        }

                        break;
                    case CacheItem.EventType:

                        lock (GetFromCache(CacheItem.Eventtypes_lock)) {
                            SetCacheItem(CacheItem.EventType, EventTypeController.DeleteEventType(id));
                        }

                        break;
                    case CacheItem.KBCategory:

                        lock (GetFromCache(CacheItem.KBCategories_lock)) {
                            SetCacheItem(CacheItem.KBCategory, KBCategoryController.DeleteKBCategory(id));
                        }

                        break;
                    case CacheItem.News:

                        lock (GetFromCache(CacheItem.News_lock)) {
                            SetCacheItem(CacheItem.News, NewsController.DeleteNews(id));
                        }

                        break;

                    case CacheItem.KBArticle:

                        lock (GetFromCache(CacheItem.KBArticles_lock)) {
                            SetCacheItem(CacheItem.KBArticle, KBArticleController.DeleteKBArticle(id));
                        }

                        break;

                    case CacheItem.HDReport:

                        lock (GetFromCache(CacheItem.HDReport_lock)) {
                            SetCacheItem(CacheItem.HDReport, HDReportController.DeleteHDReport(id));
                        }

                        break;

                    case CacheItem.HDShortcut:

                        lock (GetFromCache(CacheItem.HDShortcuts_lock)) {
                            SetCacheItem(CacheItem.HDShortcut, HDShortcutController.DeleteHDShortcut(id));
                        }

                        break;

                    // Client, Agent, HDSource, Template, WebRoles and HDCustomField are replaced
                    // without taking any lock.
                    case CacheItem.Client:
                        SetCacheItem(CacheItem.Client, ClientController.DeleteClient(id));
                        break;
                    case CacheItem.Agent:
                        SetCacheItem(CacheItem.Agent, AgentController.DeleteAgent(id));
                        break;
                    case CacheItem.HDSource:
                        SetCacheItem(CacheItem.HDSource, HDSourceController.DeleteHDSource(id));
                        break;
                    case CacheItem.Template:
                        SetCacheItem(CacheItem.Template, TemplateController.DeleteTemplate(id));
                        break;

                    case CacheItem.WebRoles:
                        SetCacheItem(CacheItem.WebRoles, WebroleController.DeleteWebrole(id));
                    break;

                    case CacheItem.HDCustomField:
                        SetCacheItem(CacheItem.HDCustomField, HDCustomFieldController.DeleteCustomField(id));
                    break;
                }
            }
            catch (Exception ex)
            {
                // If a controller's delete throws, SetCacheItem is never reached and the cached
                // table still holds the record.
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex, "");
            }
        }

        /// <summary>
        /// Stores value under the key for type, replacing any previous entry; FillCache also stores
        /// its empty placeholders through here, and DeleteCacheItem its post-delete tables.
        /// </summary>
        public static void SetCacheItem(CacheItem type, object value)
        {
            try
            {
                // Insert replaces an entry; Mono's cache fails to replace a non-removable one in place ("The LinkedList
                // node does not belong to current LinkedList"), so the old entry goes first.
                HttpRuntime.Cache.Remove(CacheItemMethods.GetDescription(type));
                // No absolute expiry, TimeSpan.Zero as sliding expiry (that is, none),
                // NotRemovable so memory pressure does not evict the entry, and no dependency or
                // removal callback. The entry therefore lives until it is replaced, removed or the
                // application domain restarts. Between the Remove above and this Insert a reader
                // can find no entry, which GetItemFromCache answers with a refill.
                HttpRuntime.Cache.Insert(
                    CacheItemMethods.GetDescription(type),
                    value,
                    null,
                    Cache.NoAbsoluteExpiration,
                    TimeSpan.Zero,
                    CacheItemPriority.NotRemovable,
                    null
                );
            }
            catch (Exception ex)
            {
                // Failures are logged, for example Cache.Insert's ArgumentNullException when value
                // is null; because Remove already ran, the key is then left empty.
                if (ex.GetType() != typeof(CustomException) && ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex, "");
            }
        }
    }
}
