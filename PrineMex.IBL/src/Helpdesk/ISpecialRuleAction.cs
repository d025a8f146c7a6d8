/*
 * Declares one rule action that modifies a ticket, given its HistoryItem dictionary and a
 * setPersonal flag it can change by ref.
 */
using System.Collections.Generic;
using PrineMex.Domain.Helpdesk;
using PrineMex.Domain.Helpdesk.Enums;

namespace PrineMex.IBL.Helpdesk
{
    public interface ISpecialRuleAction
    {
        void Modify(Ticket t, Dictionary<HistoryItem, object> d, ref bool setPersonal, int defaultTicketTypeTeam);
    }
}
