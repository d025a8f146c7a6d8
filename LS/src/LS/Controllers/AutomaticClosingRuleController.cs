using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS;
using LS.Enums;
using LS.Models;

namespace LS.Controllers
{
    /// <summary>
    /// Loads helpdesk auto-close rules from the database and serves them from the cache, along with
    /// per-rule ticket types and states.
    /// </summary>
    public class AutomaticClosingRuleController
    {
        public AutomaticClosingRuleController() { }

        internal static DataTable LoadAllAutomaticClosingRules()
        {
            return DB.ExecuteDataset("SELECT * from htblautomaticclose ORDER BY htblautomaticclose.name ASC");
        }

        internal static DataTable LoadAutomaticClosingRule(int autocloseId)
        {
            return DB.ExecuteDataset("SELECT * FROM htblautomaticclose WHERE autocloseid = @autocloseId",
                new IDbDataParameter[] {                                                             
                    DB.NewDBParameter("@autocloseId", autocloseId)});
        }

        internal static DataTable LoadAutomaticClosingRulesTicketTypes(int? autocloseId = null)
        {
            // With no id, every link row is returned ordered by rule. With an id, only that rule's
            // rows are returned. The -1 fallback only fills the parameter, since the SQL text has
            // no placeholder in the no-id branch.
            return DB.ExecuteDataset("SELECT autocloseid, tickettypeid FROM htblautomaticclosetickettypes " + (autocloseId == null ? "ORDER BY autocloseid ASC" : "WHERE autocloseid = @autocloseId"),
                new IDbDataParameter[] {                                     
                    DB.NewDBParameter("@autocloseId", autocloseId ?? -1)});
        }

        internal static DataTable LoadAutomaticClosingRulesTicketStates(int? autocloseId = null)
        {
            // Same pattern as the ticket type query: with no id every row is ordered by rule, and
            // the -1 parameter is unused in that branch.
            return DB.ExecuteDataset("SELECT autocloseid, ticketstateid FROM htblautomaticcloseticketstates " + (autocloseId == null ? "ORDER BY autocloseid ASC" : "WHERE autocloseid = @autocloseId"),
               new IDbDataParameter[] {                              
                    DB.NewDBParameter("@autocloseId", autocloseId ?? -1)});
        }

        /// <summary>
        /// Builds the full rule dictionary keyed by autocloseid. Types and states are each fetched
        /// once for all rules and then filtered per rule. A duplicate autocloseid in the table
        /// would make Add throw.
        /// </summary>
        internal static Dictionary<int, AutomaticClosingRule> GetAutomaticClosingRules()
        {
            var table = LoadAllAutomaticClosingRules();
            var types = LoadAutomaticClosingRulesTicketTypes();
            var states = LoadAutomaticClosingRulesTicketStates();

            var rules = new Dictionary<int, AutomaticClosingRule>();

            foreach (DataRow row in table.Rows)
            {
                var rule = CreateAutomaticClosingRule(row, types, states);
                rules.Add(rule.AutoCloseID, rule);
            }

            return rules;
        }

        /// <summary>
        /// Maps one rule row to an object. Null database values in the time, day, mail and
        /// lastedited columns become the FixDbNull result for their type.
        /// </summary>
        internal static AutomaticClosingRule CreateAutomaticClosingRule(DataRow dr, DataTable types, DataTable states)
        {
            var rule = new AutomaticClosingRule((int)dr["autocloseid"],
                dr["name"].ToString(),
                Utils.FixDbNull<int>(dr["time1"]),
                Utils.FixDbNull<int>(dr["time2"]),
                Utils.FixDbNull<int>(dr["time3"]),
                Utils.FixDbNull<bool>(dr["day1"]),
                Utils.FixDbNull<bool>(dr["day2"]),
                Utils.FixDbNull<bool>(dr["day3"]),
                Utils.FixDbNull<bool>(dr["mail1"]),
                Utils.FixDbNull<bool>(dr["mail2"]),
                Utils.FixDbNull<DateTime>(dr["lastedited"]));

            // Ids are compared as strings, so this works whatever numeric type the column comes
            // back as. The query is deferred, so Any and ToList each run it and do the cached
            // lookups twice.
            var rulesTypes = from x in types.AsEnumerable()
                             where x["autocloseid"].ToString() == rule.AutoCloseID.ToString()
                             select TicketTypeController.GetCachedTicketType((int)x["tickettypeid"]);

            // When nothing matches, TicketTypes keeps whatever the constructor set. The filters
            // further down call Any on it, so it must not be null there.
            if (rulesTypes.Any())
            {
                rule.TicketTypes = rulesTypes.ToList();
            }

            var rulesStates = from x in states.AsEnumerable()
                              where x["autocloseid"].ToString() == rule.AutoCloseID.ToString()
                              select StateController.GetCachedState((int)x["ticketstateid"]);

            // Same rule for states: when nothing matches, TicketStates keeps the constructor
            // value.
            if (rulesStates.Any())
            {
                rule.TicketStates = rulesStates.ToList();
            }

            return rule;
        } 

        /// <summary>
        /// Get the Cached Automatic Closing Rules
        /// </summary>
        /// <returns>Dictionary of Automatic Closing Rule Objects</returns>
        public static Dictionary<int, AutomaticClosingRule> GetCachedAutomaticClosingRules()
        {
            // A cache miss returns a new empty dictionary that is not stored. Changes made to it
            // are therefore lost.
            return (Dictionary<int, AutomaticClosingRule>)CacheController.GetFromCache(CacheItem.AutomaticClosingRule) ?? new Dictionary<int, AutomaticClosingRule>();
        }

        /// <summary>
        /// Gets the Cached Automatic Closing Rule for the specified autocloseId
        /// </summary>
        /// <param name="autocloseId">The Automatic Closing Rule ID</param>
        /// <returns>Cached Automatic Closing Rule Object</returns>
        public static AutomaticClosingRule GetCachedAutomaticClosingRule(int autocloseId)
        {
            Dictionary<int, AutomaticClosingRule> rulesDictionary = GetCachedAutomaticClosingRules();
            return rulesDictionary.ContainsKey(autocloseId) ? rulesDictionary[autocloseId] : null;
        }

        /// <summary>
        /// Gets a Clone of the cached Automatic Closing Rules
        /// </summary>
        /// <returns>Copy of the Cached Automatic Closing Rules</returns>
        public static Dictionary<int, AutomaticClosingRule> GetClonedCachedAutomaticClosingRules()
        {
            // The cached dictionary is read directly instead of through
            // GetCachedAutomaticClosingRules, so a cache miss gives null and an empty result.
            var rulesDictionary = (Dictionary<int, AutomaticClosingRule>)CacheController.GetFromCache(CacheItem.AutomaticClosingRule);
            var clonedtRuleDictionary = new Dictionary<int, AutomaticClosingRule>();

            if (rulesDictionary != null)
            {
                // Cloning happens under the shared rules lock, so callers get copies they can
                // change without touching cached objects.
                lock (CacheController.GetFromCache(CacheItem.AutomaticClosingRules_lock))
                {
                    foreach (var rule in rulesDictionary.Values)
                    {
                        clonedtRuleDictionary.Add(rule.AutoCloseID, rule.Clone());
                    }
                }
            }

            return clonedtRuleDictionary;
        }

        /// <summary>
        /// Deletes the automatic closing rule from the cache
        /// </summary>
        /// <param name="autocloseId">The rule's ID</param>
        /// <returns>Dictionary of Automatic Closing Rules</returns>
        public static Dictionary<int, AutomaticClosingRule> DeleteAutomaticClosingRule(int autocloseId)
        {
            // Removes the rule from the live cached dictionary under the rules lock. When
            // the cache is empty, the removal happens on a throwaway dictionary.
            Dictionary<int, AutomaticClosingRule> rulesDictionary = GetCachedAutomaticClosingRules();

            lock (CacheController.GetFromCache(CacheItem.AutomaticClosingRules_lock))
            {
                if (rulesDictionary.ContainsKey(autocloseId))
                {
                    rulesDictionary.Remove(autocloseId);
                }
            }

            return rulesDictionary;
        }

        /// <summary>
        /// Updates the Automatic Closing Rule Dictionary in Cache for the specified Automatic Closing Rule ID
        /// </summary>
        /// <param name="autocloseId">Id of single Automatic Closing Rule</param>
        /// <returns>Updated version of Automatic Closing Rule Object</returns>
        public static AutomaticClosingRule UpdateAutomaticClosingRule(int autocloseId)
        {
            AutomaticClosingRule rule = null;
            // The reloaded rule is written into the cached dictionary in place, under the rules lock.
            // If the row no longer exists, the stale cache entry stays and null is returned.
            Dictionary<int, AutomaticClosingRule> rules = GetCachedAutomaticClosingRules();

            var ruleTable = LoadAutomaticClosingRule(autocloseId);

            if (ruleTable.Rows.Count > 0)
            {
                var types = LoadAutomaticClosingRulesTicketTypes(autocloseId);
                var states = LoadAutomaticClosingRulesTicketStates(autocloseId);

                rule = CreateAutomaticClosingRule(ruleTable.Rows[0], types, states);
                lock (CacheController.GetFromCache(CacheItem.AutomaticClosingRules_lock))
                {
                    rules[autocloseId] = rule;
                }
            }

            return rule;
        }

        /// <summary>
        /// Gets a copy of all Cached Automatic Closing Rules for a specific Ticket Type
        /// </summary>
        /// <param name="tickettypeId">The Ticket Type ID</param>
        /// <returns>Copy of Automatic Closing Rules for a specific Ticket Type</returns>
        public static Dictionary<int, AutomaticClosingRule> GetClonedAutomaticClosingRulesByTicketType(int tickettypeId)
        {
            var rulesDictionary = GetCachedAutomaticClosingRules();
            var clonedRulesDictionary = new Dictionary<int, AutomaticClosingRule>();

            if (rulesDictionary != null)
            {
                lock (CacheController.GetFromCache(CacheItem.AutomaticClosingRules_lock))
                {
                    // Keeps only the rules whose ticket types include the given id. Rules with a
                    // null TicketTypes would throw here.
                    foreach (var rule in rulesDictionary.Values.Where(r => r.TicketTypes.Any(x => x.TicketTypeID == tickettypeId)))
                    {
                        clonedRulesDictionary.Add(rule.AutoCloseID, rule.Clone());
                    }
                }
            }

            return clonedRulesDictionary;
        }

        /// <summary>
        /// Gets a copy of all Cached Automatic Closing Rules for a specific Ticket State
        /// </summary>
        /// <param name="stateId">The Ticket State ID</param>
        /// <returns>Copy of Automatic Closing Rules for a specific Ticket State</returns>
        public static Dictionary<int, AutomaticClosingRule> GetClonedAutomaticClosingRulesByState(int stateId)
        {
            var rulesDictionary = GetCachedAutomaticClosingRules();
            var clonedRulesDictionary = new Dictionary<int, AutomaticClosingRule>();

            if (rulesDictionary != null)
            {
                lock (CacheController.GetFromCache(CacheItem.AutomaticClosingRules_lock))
                {
                    // Keeps only the rules whose ticket states include the given id.
                    foreach (var rule in rulesDictionary.Values.Where(r => r.TicketStates.Any(x => x.StateID == stateId)))
                    {
                        clonedRulesDictionary.Add(rule.AutoCloseID, rule.Clone());
                    }
                }
            }

            return clonedRulesDictionary;
        }
    }
}
