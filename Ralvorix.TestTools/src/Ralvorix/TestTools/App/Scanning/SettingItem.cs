namespace Ralvorix.TestTools.App.Scanning
{
    /// <summary>
    /// A value the user enters in the window's list: its name, type ("string", "guid", "int", "bool") and value; a
    /// password is shown masked, a value picked from a list (a region, an environment, true/false) in a combo box.
    /// </summary>
    public class SettingItem
    {
        private readonly bool _isPassword;
        private readonly bool _isList;
        private readonly bool _isBool;

        public SettingItem(string name, string type, string value, bool isRequired, bool isPassword, bool isList,
            bool isBool, string description)
        {
            Name = name;
            Type = type;
            Value = value;
            IsRequired = isRequired;
            _isPassword = isPassword;
            _isList = isList;
            _isBool = isBool;
            Description = description;
        }

        public string Name { get; }
        public string Type { get; }
        public string Value { get; set; }
        public bool IsRequired { get; }
        public string Description { get; }

        public bool IsPassword() => _isPassword;

        /// <summary>A value chosen from a list rather than typed.</summary>
        public bool IsExtra() => _isList || _isBool;
    }

    /// <summary>A scan's parameter (ScanManager.Parameters).</summary>
    public class ParameterItem : SettingItem
    {
        public ParameterItem(string name, string type, string value = "", bool isRequired = false, bool isPassword = false,
            bool isList = false, bool isBool = false, string description = null)
            : base(name, type, value, isRequired, isPassword, isList, isBool, description)
        {
        }
    }
}
