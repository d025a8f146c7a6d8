namespace PrineMex.Utilities.License.TrialStart
{
    public interface ITrialStartLookup
    {
        DateTime? GetTrialStart();
    }
}
