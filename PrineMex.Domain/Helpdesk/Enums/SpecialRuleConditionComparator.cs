namespace PrineMex.Domain.Helpdesk.Enums
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum SpecialRuleConditionComparator
    {
        IsNot = 0,
        ContainsIsNot = 1,
        ContainsIsEq = 2,
        EqualTo = 3,
        Contains = 4,
        NotEqualTo = 5,
        NotContains = 6
    }
}
