using PrineMex.Utilities.Converters;

namespace PrineMex.Utilities.MacAddresses
{
    /// <summary>
    /// MacAddressCleaner as a converter: null for text that is no MAC address.
    /// </summary>
    public class MacAddressConverter : IConverter<string>
    {
        private readonly MacAddressCleaner _cleaner = new MacAddressCleaner();

        public string Convert(string value)
        {
            return _cleaner.Convert(value);
        }
    }
}
