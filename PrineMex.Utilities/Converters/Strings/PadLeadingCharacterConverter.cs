namespace PrineMex.Utilities.Converters.Strings
{
    /// <summary>
    /// Pads a value on the left with the given character up to the given length, e.g. "a" with '0'
    /// and 2 gives "0a".
    /// </summary>
    public class PadLeadingCharacterConverter : IConverter<string>
    {
        private readonly char _character;
        private readonly int _length;

        public PadLeadingCharacterConverter(char character, int length)
        {
            _character = character;
            _length = length;
        }

        public string Convert(string value)
        {
            return value?.PadLeft(_length, _character);
        }
    }
}
