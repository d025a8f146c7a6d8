namespace PrineMex.Utilities.Filters
{
    public interface IFilter<T>
    {
        bool IsMatch(T value);
    }
}
