/*
 * Declares a rule condition with a type and a comparator, which tests a ticket and a user and
 * returns a TriState.
 */
using PrineMex.Domain.Helpdesk;
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.Utilities;

namespace PrineMex.IBL.Helpdesk
{
    public interface ISpecialRuleCondition
    {
        SpecialRuleConditionType Type { get; }
        SpecialRuleConditionComparator Condition { get; }
        TriState IsMatch(Ticket t, User u);
    }
}
