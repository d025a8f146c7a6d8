namespace Ralvorix.Scanning.Linux.Model
{
    /// <summary>
    /// A field whose text is looked up, lower case, in a table of codes; text not in the table
    /// (or no text) gives the default code.
    /// </summary>
    public class SMBiosIndexedField : SMBiosField
    {
        private readonly Dictionary<string, string> _codes;
        private readonly string _default;
        private string _text;

        public SMBiosIndexedField(string biosname, Dictionary<string, string> codes, string defaultValue)
            : base(biosname, codes.Values.Append(defaultValue).Max(v => v.Length))
        {
            _codes = codes;
            _default = defaultValue;
        }

        public override string Value
        {
            get { return _text != null && _codes.TryGetValue(_text.Trim().ToLowerInvariant(), out string code) ? code : _default; }
            set { _text = value; }
        }
    }
}
