namespace PrineMex.Utilities.DateSources
{
    public interface IDateSource
    {
        DateTime GetDate();
    }
}
