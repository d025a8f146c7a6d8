namespace PrineMex.Utilities.Converters
{
    public interface IConverter<T>
    {
        T Convert(T value);
    }
}
