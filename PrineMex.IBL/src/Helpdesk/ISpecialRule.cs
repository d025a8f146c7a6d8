using System.Collections.Generic;
using PrineMex.Domain.Helpdesk;
using PrineMex.Domain.Helpdesk.Enums;

namespace PrineMex.IBL.Helpdesk
{
    /// <summary>
    /// A helpdesk rule built from conditions and actions added one at a time.
    /// </summary>
    public interface ISpecialRule
    {
        /// <summary>
        /// Conditions and actions are added through overloads on the same name.
        /// </summary>
        void Add(ISpecialRuleCondition condition);
        void Add(ISpecialRuleAction action);
        /// <summary>
        /// setPersonal is passed by ref, so the rule and its actions can change the caller's flag.
        /// The dictionary d collects history entries keyed by HistoryItem.
        /// </summary>
        bool Handle(Ticket t, User u, Dictionary<HistoryItem, object> d, ref bool setPersonal, int defaultTicketTypeTeam);

        /// <summary>The rule's id (the key of its changes in the ticket's history).</summary>
        int RuleId { get; }

        /// <summary>Whether no later rule runs once this one has matched.</summary>
        bool StopDispatching { get; }
    }
}
