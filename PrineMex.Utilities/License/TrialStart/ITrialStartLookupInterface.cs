namespace PrineMex.Utilities.License.TrialStart
{
    public interface ITrialStartLookup
    {
        /// <summary>
        /// Two generations implement this: the older lookups read without a connection, the current ones
        /// (first scan, first ticket, registry) through the caller's; each form falls back on the other.
        /// </summary>
        DateTime? GetTrialStart() => GetTrialStart(null);

        DateTime? GetTrialStart(System.Data.IDbConnection connection) => GetTrialStart();
    }
}
