using System.Globalization;

namespace Ralvorix.Scanning.Linux.Model
{
    /// <summary>
    /// A field printed as a hex number followed by its meaning, e.g. "0x17 (rack mount chassis)";
    /// the value is the number in decimal ("23"), or the default when there is no hex number.
    /// </summary>
    public class SMBiosHexField : SMBiosField
    {
        private readonly string _default;
        private string _text;

        public SMBiosHexField(string biosname, string defaultValue) : base(biosname, 10)
        {
            _default = defaultValue;
        }

        public override string Value
        {
            get
            {
                string hex = (_text ?? "").Trim().Split(' ', '\t')[0];
                if (hex.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                    && long.TryParse(hex.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out long number))
                {
                    return number.ToString(CultureInfo.InvariantCulture);
                }

                return _default;
            }
            set { _text = value; }
        }
    }
}
