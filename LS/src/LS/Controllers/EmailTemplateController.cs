using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Enums;
using LS.Models;

namespace LS.Controllers
{
    /// <summary>
    /// Provides database methods and cache methods for EmailTemplate Object
    /// </summary>
    public class EmailTemplateController
    {
        #region DB Methods
        /// <summary>
        /// Retrieves ALL EmailTemplates from the database
        /// </summary>
        /// <returns>DataTable containing rows for all EmailTemplates (tied to the htblEmailTemplates table)</returns>
        internal static DataTable LoadAllEmailTemplates()
        {
            return DB.ExecuteDataset("SELECT htblemailtemplates.templateid, htblemailtemplates.name, htblemailtemplates.text, htblemailtemplates.replytype, " +
                                                "htblemailtemplates.addnotehistory, htblemailtemplates.enabled FROM htblemailtemplates ORDER BY htblemailtemplates.templateid ASC");
        }
        /// <summary>
        /// Retrieves the EmailTemplate from the database
        /// </summary>
        /// <param name="templateId">templateid of the template to retrieve</param>
        /// <returns>DataTable containing one row for the EmailTemplate (tied to the htblEmailTemplates table)</returns>
        internal static DataTable LoadEmailTemplate(int templateId)
        {
            return DB.ExecuteDataset("SELECT htblemailtemplates.templateid, htblemailtemplates.name, htblemailtemplates.text, htblemailtemplates.replytype, " +
                                                "htblemailtemplates.addnotehistory, htblemailtemplates.enabled FROM htblemailtemplates WHERE templateid = @templateid",
                                                DB.NewDBParameter("@templateid", templateId));
        }
        /// <summary>
        /// Retrieves the EmailTemplatesTicketTypes from the db
        /// </summary>
        /// <param name="templateid">templateid of the template to retrieve (optional)</param>
        /// <returns>DataTable containing rows for EmailTemplatesTicketTypes (tied to the htblEmailTemplatesTicketTypes table)</returns>
        internal static DataTable LoadEmailTemplatesTicketTypes(int? templateid = null)
        {
            // With no templateid the query returns every link row, ordered by templateid, and the
            // parameter is sent as -1 but unused. With a templateid, only that template's rows are
            // returned.
            return DB.ExecuteDataset("SELECT templateid, tickettypeid FROM htblemailtemplatestickettypes " + 
                (!templateid.HasValue ? "ORDER BY templateid ASC" : "WHERE templateid = @templateid"), 
                DB.NewDBParameter("@templateid", (templateid.HasValue) ? templateid.GetValueOrDefault() : -1));
        }
        /// <summary>
        /// Retrieves the EmailTeamplatesPriorities for from the db
        /// </summary>
        /// <param name="templateid">templateid of the template to retrieve (optional)</param>
        /// <returns>DataTable containing rows for EmailTemplatesPriorities (tied to the htblEmailTemplatesPriorities table)</returns>
        internal static DataTable LoadEmailTemplatesPriorities(int? templateid = null)
        {
            // Same shape as the ticket type query: every row when templateid is null, otherwise
            // only that template's rows.
            return DB.ExecuteDataset("SELECT templateid, priority FROM htblemailtemplatespriorities " +
                (!templateid.HasValue ? "ORDER BY templateid ASC" : "WHERE templateid = @templateid"),
                DB.NewDBParameter("@templateid", (templateid.HasValue) ? templateid.GetValueOrDefault() : -1));
        }
        /// <summary>
        /// Retrieves the TicketStates from the db
        /// </summary>
        /// <param name="templateid">templateid of the template to retrieve (optional)</param>
        /// <returns>DataTable containing rows for TicketStates (tied to the htblEmailTemplatesTicketStates table)</returns>
        internal static DataTable LoadEmailTemplatesTicketStates(int? templateid = null)
        {
            // Same shape as the ticket type query: every row when templateid is null, otherwise
            // only that template's rows.
            return DB.ExecuteDataset("SELECT templateid, ticketstateid FROM htblemailtemplatesticketstates " +
                (!templateid.HasValue ? "ORDER BY templateid ASC" : "WHERE templateid = @templateid"),
                DB.NewDBParameter("@templateid", (templateid.HasValue) ? templateid.GetValueOrDefault() : -1));
        }
        #endregion

        #region Object Methods
        /// <summary>
        /// Loads EmailTemplates from DB
        /// </summary>
        /// <returns>A dictionary of EmailTemplates, key = templateid, value = template object</returns>
        internal static Dictionary<int, EmailTemplate> GetEmailTemplates()
        {
            // The three link tables are read once, in full, and filtered per template in memory.
            // This avoids three extra queries for each template.
            DataTable allTemplates = LoadAllEmailTemplates();
            DataTable allTypes = LoadEmailTemplatesTicketTypes();
            DataTable allPriorities = LoadEmailTemplatesPriorities();
            DataTable allStates = LoadEmailTemplatesTicketStates();
            Dictionary<int, EmailTemplate> templates = new Dictionary<int, EmailTemplate>();

            foreach (DataRow dr in allTemplates.Rows)
            {
                EmailTemplate template = CreateEmailTemplate(dr, allTypes, allPriorities, allStates);
                // Add throws on a repeated templateid. Template ids come from a single table read,
                // so each is expected to appear once.
                templates.Add(template.TemplateID, template);
            }

            return templates;
        }
        /// <summary>
        /// Builds a EmailTemplate from a EmailTemplate DataRow
        /// </summary>
        /// <param name="dr">Datarow from the htblEmailTemplates table</param>
        /// <param name="types">The datatable of ticket type IDs for all templates</param>
        /// <param name="priorities">The datatable of priority IDs for all templates</param>
        /// <param name="states">The datatable of ticket state IDs for all templates</param>
        /// <returns>EmailTemplate with properties set</returns>
        internal static EmailTemplate CreateEmailTemplate(DataRow dr, DataTable types, DataTable priorities, DataTable states)
        {
            // A replytype that does not match a ReplyType member falls back to ReplyType.System. A
            // null or non-numeric value still makes int.Parse throw.
            ReplyType rt = (Enum.IsDefined(typeof(ReplyType), int.Parse(dr["replytype"].ToString()))) ?
                    (ReplyType)(int.Parse(dr["replytype"].ToString())) :
                    ReplyType.Undefined;

            // The three lists start as null and are filled below only when matching link rows
            // exist. A template with no links of a kind keeps null for that list.
            EmailTemplate template = new EmailTemplate(
                    (int)dr["templateid"],
                    dr["name"].ToString(),
                    rt,
                    Utils.FixDbNull<bool>(dr["addnotehistory"]),
                    Utils.FixDbNull<bool>(dr["enabled"]),
                    null,
                    null,
                    null);
            
            // Ids are compared as strings, so the filter works whatever numeric column type the
            // DataTable uses. Each match is resolved through the ticket type cache, so the list
            // holds cached objects, not fresh rows.
            var rslt1 = types.AsEnumerable().Where(x => x["templateid"].ToString() == template.TemplateID.ToString()).
                Select(y => TicketTypeController.GetCachedTicketType((int)y["tickettypeid"]));
            // Any() and ToList() each run the deferred query, so the filter and the cache lookups
            // happen twice.
            if (rslt1.Any())
            {
                template.TicketTypes = rslt1.ToList();
            }

            var rslt2 = priorities.AsEnumerable().Where(x => x["templateid"].ToString() == template.TemplateID.ToString()).
                Select(y => PriorityController.GetCachedPriority((int)y["priority"]));
            if (rslt2.Any())
            {
                template.Priorities = rslt2.ToList();
            }

            var rslt3 = states.AsEnumerable().Where(x => x["templateid"].ToString() == template.TemplateID.ToString()).
                Select(y => StateController.GetCachedState((int)y["ticketstateid"]));
            if (rslt3.Any())
            {
                template.TicketStates = rslt3.ToList();
            }
            
            return template;
        }

        //cache item methods

        /// <summary>
        /// Gets the enitre cached dictionary of EmailTemplates (do not store this object as it is not cloned)
        /// </summary>
        /// <returns>A cached collection of EmailTemplates</returns>
        public static Dictionary<int, EmailTemplate> GetCachedEmailTemplates()
        {
            // Returns the live cached dictionary, not a copy. A missing cache entry gives a new
            // empty dictionary that is not stored, so later changes to it are lost.
            return (Dictionary<int, EmailTemplate>)CacheController.GetFromCache(CacheItem.EmailTemplate) ??
                new Dictionary<int, EmailTemplate>();
        }
        /// <summary>
        /// Gets a specified EmailTemplate
        /// </summary>
        /// <param name="templateId">templateid of the EmailTemplate to retrieve</param>
        /// <returns>The specified cached EmailTemplate</returns>
        public static EmailTemplate GetCachedEmailTemplate(int templateId)
        {
            Dictionary<int, EmailTemplate> templates = GetCachedEmailTemplates();

            if (templates.ContainsKey(templateId))
            {
                return templates[templateId];
            }

            return null;
        }
        /// <summary>
        /// Gets a cloned dictionary of all cached EmailTemplates
        /// </summary>
        /// <returns>Cloned copies of all cached EmailTeamplate objects</returns>
        public static Dictionary<int, EmailTemplate> GetClonedCachedEmailTemplates()
        {
            // The cache is read directly rather than through GetCachedEmailTemplates, so a missing
            // entry gives an empty result instead of an unstored dictionary.
            Dictionary<int, EmailTemplate> templates = (Dictionary<int, EmailTemplate>)CacheController.GetFromCache(CacheItem.EmailTemplate);
            Dictionary<int, EmailTemplate> newtemplates = new Dictionary<int, EmailTemplate>();

            if (templates != null)
            {
                // Cloning happens under the shared template lock, so the values are not walked
                // while another holder of the lock changes the dictionary.
                lock (CacheController.GetFromCache(CacheItem.EmailTemplates_lock))
                {
                    foreach (EmailTemplate template in templates.Values)
                    {
                        newtemplates.Add(template.TemplateID, template.Clone());
                    }
                }
            }

            return newtemplates;
        }
        /// <summary>
        /// Delete a EmailTemplate from the cached collection
        /// </summary>
        /// <param name="templateid">templateid of the EmailTemplate to delete</param>
        /// <returns>The entire modified collection of cached EmailTemplates</returns>
        public static Dictionary<int, EmailTemplate> DeleteEmailTemplate(int templateid)
        {
            // Works on the live cached dictionary without taking EmailTemplates_lock. Removing an
            // id that is not present has no effect.
            Dictionary<int, EmailTemplate> templates = EmailTemplateController.GetCachedEmailTemplates();

            if (templates.ContainsKey(templateid))
            {
                templates.Remove(templateid);
            }

            return templates;
        }
        /// <summary>
        /// Loads and updates a EmailTemplate in the cache
        /// </summary>
        /// <param name="templateid">templateid of the EmailTemplate to update</param>
        /// <returns>The new/updated EmailTemplate</returns>
        public static EmailTemplate UpdateEmailTemplate(int templateid)
        {
            EmailTemplate ticketType = null;
            // When the cache entry is missing, the dictionary returned here is not stored, so the
            // update below does not reach the cache.
            Dictionary<int, EmailTemplate> templates = EmailTemplateController.GetCachedEmailTemplates();
            DataTable dt = EmailTemplateController.LoadEmailTemplate(templateid);

            // When the template no longer exists in the database, the cache is left unchanged and
            // null is returned. A stale cached entry is not removed here.
            if (dt.Rows.Count > 0)
            {
                DataTable types = EmailTemplateController.LoadEmailTemplatesTicketTypes(templateid);
                DataTable priorities = EmailTemplateController.LoadEmailTemplatesPriorities(templateid);
                DataTable states = EmailTemplateController.LoadEmailTemplatesTicketStates(templateid);
                ticketType = EmailTemplateController.CreateEmailTemplate(dt.Rows[0], types, priorities, states);
                // The indexer either adds a new entry or replaces the old one. This write does not
                // take EmailTemplates_lock.
                templates[templateid] = ticketType;
            }

            return ticketType;
        }

        //other methods

        /// <summary>
        /// Retrieves cloned templates for a specified ticket type
        /// </summary>
        /// <param name="tickettypeid">the ID of the ticket type to search for</param>
        /// <returns>Cloned copies of the cached EmailTemplates for the ticket type</returns>
        public static Dictionary<int, EmailTemplate> GetClonedEmailTemplatesByTicketType(int tickettypeid)
        {
            Dictionary<int, EmailTemplate> templates = (Dictionary<int, EmailTemplate>)CacheController.GetFromCache(CacheItem.EmailTemplate);
            Dictionary<int, EmailTemplate> newtemplates = new Dictionary<int, EmailTemplate>();

            if (templates != null)
            {
                lock (CacheController.GetFromCache(CacheItem.EmailTemplates_lock))
                {
                    foreach (EmailTemplate template in templates.Values)
                    {
                        // TicketTypes is null for a template with no ticket type links, and Any on
                        // null throws ArgumentNullException inside the lock.
                        if (template.TicketTypes.Any(x => x.TicketTypeID == tickettypeid))
                        {
                            newtemplates.Add(template.TemplateID, template.Clone());
                        }
                    }
                }
            }

            return newtemplates;
        }
        /// <summary>
        /// Retrieves cloned templates for a specified ticket state
        /// </summary>
        /// <param name="stateId">the ID of the state to search for</param>
        /// <returns>Cloned copies of the cached EmailTemplates for the state</returns>
        public static Dictionary<int, EmailTemplate> GetClonedEmailTemplatesByState(int stateId)
        {
            Dictionary<int, EmailTemplate> templates = (Dictionary<int, EmailTemplate>)CacheController.GetFromCache(CacheItem.EmailTemplate);
            Dictionary<int, EmailTemplate> newtemplates = new Dictionary<int, EmailTemplate>();

            if (templates != null)
            {
                lock (CacheController.GetFromCache(CacheItem.EmailTemplates_lock))
                {
                    foreach (EmailTemplate template in templates.Values)
                    {
                        // TicketStates is null for a template with no state links, so this call
                        // throws for such a template.
                        if (template.TicketStates.Any(x => x.StateID == stateId))
                        {
                            newtemplates.Add(template.TemplateID, template.Clone());
                        }
                    }
                }
            }

            return newtemplates;
        }
        /// <summary>
        /// Retrieves cloned templates for a specified priority
        /// </summary>
        /// <param name="priorityId">the ID of the priority to search for</param>
        /// <returns>Cloned copies of the cached EmailTemplates for the priority</returns>
        public static Dictionary<int, EmailTemplate> GetClonedEmailTemplatesByPriority(int priorityId)
        {
            Dictionary<int, EmailTemplate> templates = (Dictionary<int, EmailTemplate>)CacheController.GetFromCache(CacheItem.EmailTemplate);
            Dictionary<int, EmailTemplate> newtemplates = new Dictionary<int, EmailTemplate>();

            if (templates != null)
            {
                lock (CacheController.GetFromCache(CacheItem.EmailTemplates_lock))
                {
                    foreach (EmailTemplate template in templates.Values)
                    {
                        // Priorities is null for a template with no priority links, so this call
                        // throws for such a template.
                        if (template.Priorities.Any(x => x.PriorityID == priorityId))
                        {
                            newtemplates.Add(template.TemplateID, template.Clone());
                        }
                    }
                }
            }

            return newtemplates;
        }
        #endregion
    }
}
