/*
 * One alert filter condition: two integer codes, Compare and TheOperator, and a string comparison
 * value.
 */
namespace PrineMex.Utilities.BaseClasses
{
    public class EventAlertFilter
    {
        public int Compare;
        public string Comparevalue;
        public int TheOperator;
    }
}
