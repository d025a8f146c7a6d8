namespace PrineMex.Utilities.Converters.Strings
{
    /// <summary>
    /// Splits a value on the delimiter, converts each part and joins them again.
    /// </summary>
    public class DelimitedValuesConverter : IConverter<string>
    {
        private readonly char _delimiter;
        private readonly IConverter<string> _partConverter;

        public DelimitedValuesConverter(char delimiter, IConverter<string> partConverter)
        {
            _delimiter = delimiter;
            _partConverter = partConverter;
        }

        public string Convert(string value)
        {
            if (value == null)
                return null;

            return string.Join(_delimiter.ToString(), value.Split(_delimiter).Select(_partConverter.Convert));
        }
    }
}
