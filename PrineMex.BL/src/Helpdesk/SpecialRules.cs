/*
 * Applies configurable helpdesk rules to an incoming ticket. A SpecialRule holds conditions
 * grouped by what they inspect, plus a list of actions, and Handle runs the actions only when
 * every condition group has a matching condition. SpecialRuleCondition.IsMatch reads one field of
 * the ticket or sender and tests it against a pattern, either as a regex or with a text
 * comparator, and returns a TriState. SpecialRuleAction.Modify then changes the ticket, sometimes
 * after database lookups for teams, available agents or task templates, and records each change in
 * the history dictionary passed through Handle. Later actions read both the ticket and that
 * dictionary, so the order of actions matters: an Agent action, for example, uses the TeamId left
 * by an earlier TicketType or Team action.
 */
using System;
using System.Text.RegularExpressions;
using log4net;
using PrineMex.Domain.Helpdesk;
using PrineMex.IBL.Helpdesk;
using PrineMex.Logging;
using PrineMex.Utilities;
using System.Collections.Generic;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.DateSources;
using System.Data;
using System.Linq;
using PrineMex.Domain.Helpdesk.Enums;

namespace PrineMex.BL.Helpdesk
{
    /// <summary>
    /// Conditions are grouped by their Type so that Handle can combine them as AND across types and
    /// OR within a type.
    /// </summary>
    public class SpecialRule : ISpecialRule
    {
        private readonly Dictionary<SpecialRuleConditionType, List<ISpecialRuleCondition>> ConditionsByType = new Dictionary<SpecialRuleConditionType, List<ISpecialRuleCondition>>();
        private readonly List<ISpecialRuleAction> Actions = new List<ISpecialRuleAction>();
        /// <summary>
        /// Plain public fields, read through the explicit ISpecialRule members below; nothing in
        /// this class reads them itself.
        /// </summary>
        public bool StopDispatching = false;
        public int RuleId = 0;
        int ISpecialRule.RuleId => RuleId;
        bool ISpecialRule.StopDispatching => StopDispatching;

        /// <summary>
        /// The list for a condition type is created on first use, so every list in ConditionsByType
        /// holds at least one condition.
        /// </summary>
        public void Add(ISpecialRuleCondition condition)
        {
            if (!ConditionsByType.ContainsKey(condition.Type))
            {
                ConditionsByType[condition.Type] = new List<ISpecialRuleCondition>();
            }
            ConditionsByType[condition.Type].Add(condition);
        }

        /// <summary>
        /// Actions run in the order they are added.
        /// </summary>
        public void Add(ISpecialRuleAction action)
        {
            Actions.Add(action);
        }

        public bool Handle(Ticket t, User u, Dictionary<HistoryItem, object> d, ref bool setPersonal, int defaultTicketTypeTeam)
        {
            // This guard is needed because All over an empty collection returns true, so a rule
            // without conditions would otherwise match every ticket.
            if (ConditionsByType.Count == 0 || ConditionsByType.Values.All(x => x.Count == 0)) //to make sure we don't match emails with no subject/body
            {
                return false; //exit handling special rule, if there are no conditions
            }

            var isMatchingRule = ConditionsByType.Values.All(conditions =>
            {
                if (conditions.Count == 0)
                {
                    return true;
                }

                // Within one type a single matching condition is enough, and Any stops at the
                // first one, so later conditions of that type are not evaluated.
                return conditions.Any(condition => {
                    TriState result = condition.IsMatch(t, u);
                    return (result == (TriState)true).IsTrue;
                });
            });

            if (isMatchingRule)
            {
                // Each action must be a SpecialRuleAction, since Modify is reached through this
                // cast. Each action sees the ticket and history as the previous action left them.
                foreach (ISpecialRuleAction action in Actions)
                {
                    ((SpecialRuleAction)action).Modify(t, d, ref setPersonal, defaultTicketTypeTeam);
                }
            }

            return isMatchingRule;
        }
    }

    /// <summary>
    /// Describes one change to a ticket: the kind of change, plus an id or flag that the change
    /// applies.
    /// </summary>
    public class SpecialRuleAction : ISpecialRuleAction
    {
        private readonly SpecialRuleActionType _type;
        private readonly int _targetId;

        public SpecialRuleAction(SpecialRuleActionType type, int targetId)
        {
            _type = type;
            _targetId = targetId;
        }
        /// <summary>
        /// Applies the change to t and records it in d through Add. Action types not listed in the
        /// switch fall through and change nothing.
        /// </summary>
        public void Modify(Ticket t, Dictionary<HistoryItem, object> d, ref bool setPersonal, int defaultTicketTypeTeam)
        {
            switch (Type)
            {
                // The team comes from the chosen ticket type and replaces any team already on the
                // ticket. Both the type and the team are recorded in history.
                case SpecialRuleActionType.TicketType:
                    t.TicketTypeId = TargetId;
                    Add(d, HistoryItem.TicketTypeName, t.TicketTypeId);
                    int? ticketTypeTeamId = Utils.FixDbNullInt(DB.Instance.ExecuteScalar("SELECT teamid FROM ticket_type WHERE ticket_typeid = @ticket_typeid", DB.Instance.NewDBParameter("@ticket_typeid", TargetId)));
                    t.TeamId = ticketTypeTeamId;
                    Add(d, HistoryItem.TeamName, t.TeamId);
                    break;
                case SpecialRuleActionType.TicketState:
                    t.TicketStateId = TargetId;
                    Add(d, HistoryItem.TicketStateName, t.TicketStateId);
                    break;
                case SpecialRuleActionType.Priority:
                    t.Priority = TargetId;
                    Add(d, HistoryItem.Priority, t.Priority);
                    break;
                case SpecialRuleActionType.Team:
                    t.TeamId = TargetId;
                    Add(d, HistoryItem.TeamName, t.TeamId);
                    break;
                // Picks an active agent of the ticket's current team who has no closing-hours
                // entry covering this moment. TOP 1 has no ORDER BY, so when several agents are
                // eligible the database decides which one is returned.
                case SpecialRuleActionType.Agent:
                    // The day number is DayOfWeek cast to int (Sunday 0 to Saturday 6). The time
                    // bounds are strict, so an agent whose closing interval starts exactly now is
                    // still eligible.
                    int? agentid = Utils.FixDbNullInt(DB.Instance.ExecuteScalar("SELECT TOP 1 agent_users.ticket_userid FROM agent_users WHERE (agent_users.active = 1) AND (agent_users.departmentid = @teamid) AND (agent_users.ticket_userid NOT IN (SELECT ticket_userid FROM closing_hours_agents WHERE day_number = @daynumber AND end_time > @now AND start_time < @now))", DB.Instance.NewDBParameter("@teamid", t.TeamId), DB.Instance.NewDBParameter("@daynumber", (int)DateTimeServiceHelper.GetDatabaseDateTime().DayOfWeek), DB.Instance.NewDBParameter("@now", DateTimeServiceHelper.GetDatabaseDateTime().TimeOfDay)));
                    // A result of 0 leaves the existing agent and its history entry untouched.
                    if (agentid != 0)
                    {
                        t.AgentId = agentid;
                        Add(d, HistoryItem.AgentName, t.AgentId);
                    }
                    break;
                case SpecialRuleActionType.Personal:
                    // Convert.ToBoolean maps a TargetId of 0 to false and any other value to true.
                    // setPersonal hands the flag back to the caller of Handle.
                    t.IsPersonal = Convert.ToBoolean(TargetId);
                    setPersonal = t.IsPersonal;
                    break;
                case SpecialRuleActionType.Task:
                    // Runs only while d holds no task title, so once a Task action has recorded
                    // one, later Task actions skip. A Task action whose template query returns no
                    // rows records nothing and does not block them.
                    if (!d.ContainsKey(HistoryItem.TaskTitle))
                    {
                        // Fix Agents who are supposed to receive the new Task
                        var agentsHavingTeams = new List<int>();
                        // agents and teams live outside the row loop, so an agent or team attached
                        // to one task from this action is not attached again to a later task
                        // created by the same action.
                        var agents = new List<int>();
                        var teams = new List<int>();

                        using (DataTable dt = DB.Instance.ExecuteDataset("SELECT DISTINCT departmentid FROM agent_users WHERE (ticket_userid = @ticket_userid)", DB.Instance.NewDBParameter("@ticket_userid", 1)))
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                agentsHavingTeams.Add(Utils.FixDbNullInt(row["departmentid"]));
                            }
                        }

                        // dt2 holds the task templates for TargetId, while dt3 and dt4 hold the
                        // active agents and teams to attach. One task is created for each template
                        // row.
                        using (DataTable dt2 = DB.Instance.ExecuteDataset("SELECT TaskTypeName, TaskTypeColor, DeadlineOffsetStart, DeadlineOffsetDuration, Title, Description, TypeId, AllDay, ShowToTeam FROM task_rule WHERE TaskRuleId = @TaskRuleId", DB.Instance.NewDBParameter("@TaskRuleId", TargetId), DB.Instance.NewDBParameter("@Active", 1)))
                        using (DataTable dt3 = DB.Instance.ExecuteDataset("SELECT AgentId, IsDefault FROM task_rule_agent WHERE TaskRuleId = @TaskRuleId AND Active = @Active", DB.Instance.NewDBParameter("@TaskRuleId", TargetId), DB.Instance.NewDBParameter("@Active", 1)))
                        using (DataTable dt4 = DB.Instance.ExecuteDataset("SELECT departmentid, IsDefault FROM task_rule_team WHERE TaskRuleId = @TaskRuleId AND Active = @Active", DB.Instance.NewDBParameter("@TaskRuleId", TargetId), DB.Instance.NewDBParameter("@Active", 1)))
                        {
                            foreach (DataRow row in dt2.Rows)
                            {
                                var newTask = new Domain.Helpdesk.Task
                                {
                                    Description = string.Empty,
                                    AgentDic = new Dictionary<int, bool>(),
                                    TeamDic = new Dictionary<int, bool>()
                                };

                                // Deadlines are minute offsets from the database clock. With
                                // DeadlineOffsetStart 60 and DeadlineOffsetDuration 30 at 10:00,
                                // the task runs from 11:00 to 11:30.
                                var startDate = DateTimeServiceHelper.GetDatabaseDateTime().AddMinutes(Utils.FixDbNullInt(row["DeadlineOffsetStart"]));
                                var endDate =
                                    DateTimeServiceHelper.GetDatabaseDateTime().AddMinutes(Utils.FixDbNullInt(row["DeadlineOffsetStart"])
                                        + Utils.FixDbNullInt(row["DeadlineOffsetDuration"]));

                                foreach (DataRow rowAgent in dt3.Rows)
                                {
                                    var agentId = Utils.FixDbNullInt(rowAgent["AgentId"]);
                                    var isDefault = Utils.FixDbNull<bool>(rowAgent["IsDefault"]);
                                    // An agent is attached only if its id appears in
                                    // agentsHavingTeams and it has not already been attached. Its
                                    // IsDefault flag becomes the dictionary value.
                                    if (agentsHavingTeams.Contains(agentId) && !agents.Contains(agentId))
                                    {
                                        agents.Add(agentId);
                                        newTask.AgentDic.Add(agentId, isDefault);
                                    }
                                }

                                foreach (DataRow rowTeam in dt4.Rows)
                                {
                                    var teamId = Utils.FixDbNullInt(rowTeam["departmentid"]);
                                    var isDefault = Utils.FixDbNull<bool>(rowTeam["IsDefault"]);
                                    // A team id of 0 stands for the default team passed in by the
                                    // caller. If that default team is also listed by its own id,
                                    // both rows map to the same key and Dictionary.Add throws
                                    // ArgumentException.
                                    if (!teams.Contains(teamId))
                                    {
                                        teams.Add(teamId);
                                        if (teamId != 0)
                                            newTask.TeamDic.Add(teamId, isDefault);
                                        else
                                            newTask.TeamDic.Add(defaultTicketTypeTeam, isDefault);
                                    }
                                }

                                newTask.Date = startDate;
                                newTask.EndDate = endDate;
                                newTask.Title = Utils.FixDbNull<string>(row["Title"]);
                                newTask.Description = Utils.FixDbNull<string>(row["Description"]);
                                newTask.TypeId = Utils.FixDbNullInt(row["TypeId"]);
                                newTask.AllDay = Utils.FixDbNull<bool>(row["AllDay"]);
                                newTask.ShowToTeam = Utils.FixDbNull<bool>(row["ShowToTeam"]);
                                newTask.RuleId = TargetId;
                                // TaskList may be null on an incoming ticket, so it is created on
                                // first use.
                                if (t.TaskList == null) t.TaskList = new List<Domain.Helpdesk.Task>();
                                t.TaskList.Add(newTask);

                                // Each task title is appended to the TaskTitle list in d, which
                                // also closes the guard above for later Task actions.
                                Add(d, HistoryItem.TaskTitle, newTask.Title);
                            }
                        }
                    }
                    break;
                case SpecialRuleActionType.Subscriber:
                    // Only records that agent TargetId is to be added as a subscriber; the ticket
                    // itself is not changed here.
                    Add(d, HistoryItem.AgentCc, new KeyValuePair<HistoryType, int>(HistoryType.Add, TargetId));
                    break;
                case SpecialRuleActionType.FixAgent:
                    // Moves the current agent, if there is one, into the subscriber list marked
                    // AddedByRule. The ticket is then reassigned using the same availability query
                    // as the Agent case.
                    if (t.AgentId.HasValue)
                    {
                        if (t.SubscriberIdList == null) t.SubscriberIdList = new List<int>();
                        t.SubscriberIdList.Add(t.AgentId.Value);
                        Add(d, HistoryItem.AgentCc, new KeyValuePair<HistoryType, int>(HistoryType.AddedByRule, t.AgentId.Value));
                    }
                    int? correctAgentId = Utils.FixDbNullInt(DB.Instance.ExecuteScalar("SELECT TOP 1 agent_users.ticket_userid FROM agent_users WHERE (agent_users.active = 1) AND (agent_users.departmentid = @teamid) AND (agent_users.ticket_userid NOT IN (SELECT ticket_userid FROM closing_hours_agents WHERE day_number = @daynumber AND end_time > @now AND start_time < @now))", DB.Instance.NewDBParameter("@teamid", t.TeamId), DB.Instance.NewDBParameter("@daynumber", (int)DateTimeServiceHelper.GetDatabaseDateTime().DayOfWeek), DB.Instance.NewDBParameter("@now", DateTimeServiceHelper.GetDatabaseDateTime().TimeOfDay)));
                    // When the query yields 0, the previous agent stays assigned and also remains
                    // in SubscriberIdList.
                    if (correctAgentId != 0)
                    {
                        t.AgentId = correctAgentId;
                        Add(d, HistoryItem.AgentName, t.AgentId);
                    }
                    break;
            }
        }

        /// <summary>
        /// Stores one history change. TaskTitle values accumulate as a list of strings, while every
        /// other item keeps only the latest value. Example: two Priority actions writing 2 and then
        /// 4 leave 4; task titles A and B leave the list [A, B].
        /// </summary>
        static void Add(Dictionary<HistoryItem, object> d, HistoryItem item, object value)
        {
            if (HistoryItem.TaskTitle == item)
            {
                List<string> t = new List<string>();
                if (d.ContainsKey(item))
                    t = (List<string>)d[item];
                t.Add(value.ToString());
                if (d.ContainsKey(item))
                    d[item] = t;
                else
                    d.Add(item, t);
            }
            else
            {
                if (d.ContainsKey(item) && item != HistoryItem.TaskTitle)
                    d[item] = value;
                else
                    d.Add(item, value);
            }
        }

        private SpecialRuleActionType Type => _type;
        private int TargetId => _targetId;
    }

    /// <summary>
    /// Tests one field of a ticket, or of its sender, against a pattern, either by regex or by a
    /// text comparator.
    /// </summary>
    public class SpecialRuleCondition : ISpecialRuleCondition
    {
        private readonly bool _not;
        private readonly bool _isRegex;
        private readonly SpecialRuleConditionType _type;
        private readonly SpecialRuleConditionComparator _condition;
        private readonly string _pattern;

        public SpecialRuleCondition(SpecialRuleConditionType type, SpecialRuleConditionComparator condition, string pattern, bool isRegex = false, bool not = false)
        {
            _type = type;
            _pattern = pattern;
            _isRegex = isRegex;
            _not = not;
            _condition = condition;
        }

        private bool Not => _not;
        private bool IsRegex => _isRegex;
        public SpecialRuleConditionType Type => _type;
        public SpecialRuleConditionComparator Condition => _condition;
        private string Pattern => _pattern;
        /// <summary>
        /// Returns true or false for a decided test. It returns TriState.Null when there is no
        /// value to test, when the pattern is blank, or when the comparator is unknown.
        /// </summary>
        public TriState IsMatch(Ticket t, User u)
        {
            // Stays null for condition types not listed below and for a Sender condition without a
            // user; both cases end in TriState.Null.
            string strToCheck = null;
            switch (Type)
            {
                case SpecialRuleConditionType.Subject:
                    strToCheck = t.Subject;
                    break;
                case SpecialRuleConditionType.Body:
                    strToCheck = t.Body;
                    break;
                case SpecialRuleConditionType.TicketType:
                    // Ids are formatted with the invariant culture, so a pattern such as 3 is
                    // compared against plain digits.
                    strToCheck = t.TicketTypeId.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case SpecialRuleConditionType.Priority:
                    strToCheck = t.Priority.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case SpecialRuleConditionType.Sender:
                    if (u != null)
                    {
                        strToCheck = u.Email;
                    }
                    break;
                case SpecialRuleConditionType.Recipients:
                    // Addresses are tested one at a time, and the condition is true as soon as any
                    // address passes. Not is applied per address, so with Not set the condition is
                    // true when any address fails the pattern. A blank pattern returns Null at the
                    // first address, and a ticket with no addresses falls through to false.
                    foreach (var emailAddress in t.ToAddresses.Cast<Rebex.Mime.Headers.MailAddress>())
                    {
                        strToCheck = emailAddress.Address;

                        if (string.IsNullOrWhiteSpace(Pattern))
                        {
                            return TriState.Null;
                        }

                        if (IsRegex)
                        {
                            try
                            {
                                // The 200 ms timeout bounds each match. A timeout or an invalid
                                // pattern lands in the catch, is logged, and makes the whole
                                // condition false without trying the remaining addresses.
                                if (Regex.IsMatch(strToCheck, Pattern, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)) == !Not)
                                {
                                    return true;
                                }
                            }
                            catch (Exception e)
                            {
                                Logger.Info(e, "Invalid regex in regex rule: " + Pattern);
                                return false;
                            }
                        }
                        else
                        {
                            switch (Condition)
                            {
                                case SpecialRuleConditionComparator.EqualTo:
                                    if ((strToCheck.Trim().ToLower() == Pattern.Trim().ToLower()) == !Not)
                                    {
                                        return true;
                                    }
                                    break;
                                case SpecialRuleConditionComparator.Contains:
                                    if (strToCheck.Trim().ToLower().Contains(Pattern.Trim().ToLower()) == !Not)
                                    {
                                        return true;
                                    }
                                    break;
                                case SpecialRuleConditionComparator.NotEqualTo:
                                    if ((strToCheck.Trim().ToLower() != Pattern.Trim().ToLower()) == !Not)
                                    {
                                        return true;
                                    }
                                    break;
                                case SpecialRuleConditionComparator.NotContains:
                                    if ((!strToCheck.Trim().ToLower().Contains(Pattern.Trim().ToLower())) == !Not)
                                    {
                                        return true;
                                    }
                                    break;
                                default:
                                    // An unknown comparator returns Null at the first address.
                                    return TriState.Null;
                            }
                        }
                    }
                    return false; //return false if no emails match
            }

            // Reached by every type except Recipients, which always returns inside its case.
            if (strToCheck == null || string.IsNullOrWhiteSpace(Pattern))
            {
                return TriState.Null;
            }

            // Matching here is case-insensitive with a 200 ms timeout. A timeout or an invalid
            // pattern is logged and yields false.
            if (IsRegex)
            {
                try
                {
                    return Regex.IsMatch(strToCheck, Pattern, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200));
                }
                catch (Exception e)
                {
                    Logger.Info(e, "Invalid regex in regex rule: " + Pattern);
                    return false;
                }
            }
            switch (Condition)
            {
                // Both sides are trimmed and compared ignoring case under the current culture. For
                // example, the subject "  Invoice 42 " with Contains "invoice" is true.
                case SpecialRuleConditionComparator.EqualTo:
                    return string.Equals(strToCheck.Trim(), Pattern.Trim(), StringComparison.CurrentCultureIgnoreCase);
                case SpecialRuleConditionComparator.Contains:
                    return strToCheck.Trim().Contains(Pattern.Trim(), StringComparison.CurrentCultureIgnoreCase);
                case SpecialRuleConditionComparator.NotEqualTo:
                    return string.Equals(strToCheck.Trim(), Pattern.Trim(), StringComparison.CurrentCultureIgnoreCase) == !Not;
                case SpecialRuleConditionComparator.NotContains:
                    return strToCheck.Trim().Contains(Pattern.Trim(), StringComparison.CurrentCultureIgnoreCase) == !Not;
                default:
                    return TriState.Null;
            }
        }
    }
}
