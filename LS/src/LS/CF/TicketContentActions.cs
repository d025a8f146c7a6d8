/*
 * Before a ticket type, state or priority is removed, these checks look for configuration that
 * still refers to it and add warnings to a caller-supplied list. Each check reads the id from the
 * current HTTP request's "id" parameter. It then looks up dispatching rules whose actions target
 * that id, email templates and automatic closing rules from their controllers, and for types and
 * priorities the linked SLAs. Each non-empty id-to-name set is passed to the matching
 * Make...Warning helper and the result is appended; empty sets add nothing. An exception stops the
 * check where it is, keeping any warnings already added, and is logged unless its type is exactly
 * CustomException.
 */
using LS.Controllers;
using LS.Exceptions;
using LS.Models;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace LS.CF
{
    public static partial class TicketContentActions
    {
		/// <summary>
		/// Warnings are added in a fixed order: dispatching rules, email templates, automatic
		/// closing rules, then SLAs. Items already in returnList are kept, because the method only
		/// appends to it.
		/// </summary>
		private static void TypeRemovalPrecheck(ref List<dynamic> returnList)
        {
            HttpContext context = HttpContext.Current;
            try
            {
                // A missing or non-numeric id makes int.Parse throw before any query runs. The
                // catch below then logs it and leaves the list unchanged.
                int typeid = int.Parse(context.Request["id"]);

                // Action type 1 matches actions that target a ticket type; the state and priority
                // checks use 2 and 3 against the same typeid column. DISTINCT turns a rule with
                // several matching actions into one row, so ToDictionary does not see a duplicate
                // ruleid.
                DataTable nametableRule = DB.ExecuteDataset(@"SELECT DISTINCT htblspecialrules.ruleid, htblspecialrules.name FROM htblspecialrules 
                                                                    INNER JOIN htblspecialrulesactions ON htblspecialrulesactions.ruleid = htblspecialrules.ruleid 
                                                                    WHERE htblspecialrulesactions.type = 1 AND htblspecialrulesactions.typeid = @tickettypeid",
                    DB.NewDBParameter("@tickettypeid", typeid));


                if (nametableRule.Rows.Count > 0)
                {
                    // The casts need ruleid to come back as an int and name as a non-null string.
                    // Otherwise the check ends here and the later checks are skipped.
                    returnList.Add(MakeDispatchingWarning(nametableRule.AsEnumerable()
                                                                    .ToDictionary(x => (int)x["ruleid"], x => (string)x["name"])));
                }

                // Only the names are passed on, keyed by the dictionary keys the controller
                // returns.
                Dictionary<int, EmailTemplate> nametableTemplate = EmailTemplateController.GetClonedEmailTemplatesByTicketType(typeid);
                if (nametableTemplate.Count > 0)
                {
                    returnList.Add(MakeEmailTemplatesWarning(nametableTemplate.ToDictionary(x => x.Key, x => x.Value.Name)));
                }

                Dictionary<int, AutomaticClosingRule> nametableRule2 = AutomaticClosingRuleController.GetClonedAutomaticClosingRulesByTicketType(typeid);
                if (nametableRule2.Count > 0)
                {
                    returnList.Add(MakeAutoCloseWarning(nametableRule2.ToDictionary(x => x.Key, x => x.Value.Name)));
                }

                // SLAs are linked to ticket types through htblslatickettypes. Aliasing slaid as id
                // matches the column name read when the dictionary is built.
                DataTable nametableSLA = DB.ExecuteDataset("SELECT slaid AS id, name FROM htblsla WHERE slaid IN (SELECT slaid FROM htblslatickettypes WHERE tickettypeid = @tickettypeid)",
                    new IDbDataParameter[] { DB.NewDBParameter("@tickettypeid", typeid) });
                if (nametableSLA.Rows.Count > 0)
                {
                    returnList.Add(MakeSLAWarning(nametableSLA.AsEnumerable().ToDictionary(x => (int)x["id"], x => (string)x["name"])));
                }
            }
            catch (Exception ex)
            {
                // The comparison uses the exact type, so a subclass of CustomException is still
                // logged. Either way the exception is swallowed, and the caller only sees the
                // warnings added before the failure.
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }

            }
        }

        /// <summary>
        /// Follows the same steps as the ticket type check, with rule action type 2. It has no SLA
        /// lookup.
        /// </summary>
        private static void StateRemovalPrecheck(ref List<dynamic> returnList)
        {
            HttpContext context = HttpContext.Current;
            try
            {
                int state = int.Parse(context.Request["id"]);

                DataTable nametableRule = DB.ExecuteDataset(@"SELECT DISTINCT htblspecialrules.ruleid, htblspecialrules.name FROM htblspecialrules 
                                                                INNER JOIN htblspecialrulesactions ON htblspecialrulesactions.ruleid = htblspecialrules.ruleid 
                                                                WHERE htblspecialrulesactions.type = 2 AND htblspecialrulesactions.typeid = @state",
                    DB.NewDBParameter("@state", state));


                if (nametableRule.Rows.Count > 0)
                {
                    returnList.Add(MakeDispatchingWarning(nametableRule.AsEnumerable()
                                                                    .ToDictionary(x => (int)x["ruleid"], x => (string)x["name"])));
                }

                Dictionary<int, EmailTemplate> nametableTemplate = EmailTemplateController.GetClonedEmailTemplatesByState(state);
                if (nametableTemplate.Count > 0)
                {
                    returnList.Add(MakeEmailTemplatesWarning(nametableTemplate.ToDictionary(x => x.Key, x => x.Value.Name)));
                }

                Dictionary<int, AutomaticClosingRule> nametableRule2 = AutomaticClosingRuleController.GetClonedAutomaticClosingRulesByState(state);
                if (nametableRule2.Count > 0)
                {
                    returnList.Add(MakeAutoCloseWarning(nametableRule2.ToDictionary(x => x.Key, x => x.Value.Name)));
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }

            }
        }

        /// <summary>
        /// Follows the same steps as the ticket type check, with rule action type 3. It has no
        /// automatic closing rule lookup.
        /// </summary>
        private static void PriorityRemovalPrecheck(ref List<dynamic> returnList)
        {
            HttpContext context = HttpContext.Current;
            try
            {
                int priority = int.Parse(context.Request["id"]);

                DataTable nametableRule = DB.ExecuteDataset(@"SELECT DISTINCT htblspecialrules.ruleid, htblspecialrules.name FROM htblspecialrules 
                                                                INNER JOIN htblspecialrulesactions ON htblspecialrulesactions.ruleid = htblspecialrules.ruleid 
                                                                WHERE htblspecialrulesactions.type = 3 AND htblspecialrulesactions.typeid = @priority",
                    DB.NewDBParameter("@priority", priority));


                if (nametableRule.Rows.Count > 0)
                {
                    returnList.Add(MakeDispatchingWarning(nametableRule.AsEnumerable()
                                                                    .ToDictionary(x => (int)x["ruleid"], x => (string)x["name"])));
                }

                Dictionary<int, EmailTemplate> nametableTemplate = EmailTemplateController.GetClonedEmailTemplatesByPriority(priority);
                if (nametableTemplate.Count > 0)
                {
                    returnList.Add(MakeEmailTemplatesWarning(nametableTemplate.ToDictionary(x => x.Key, x => x.Value.Name)));
                }

                // For a priority, SLAs are found through the priority column of htblslapriorities
                // instead of the ticket type link table.
                DataTable nametableSLA = DB.ExecuteDataset("SELECT slaid AS id, name FROM htblsla WHERE slaid IN (SELECT slaid FROM htblslapriorities WHERE priority = @priority)",
                    new IDbDataParameter[] { DB.NewDBParameter("@priority", priority) });
                if (nametableSLA.Rows.Count > 0)
                {
                    returnList.Add(MakeSLAWarning(nametableSLA.AsEnumerable().ToDictionary(x => (int)x["id"], x => (string)x["name"])));
                }
            }
            catch (Exception ex)
            {
                // Non-custom failures such as a bad id or a database error are written to the log
                // file with an empty message.
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }

            }
        }
	}
}
