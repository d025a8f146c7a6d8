namespace PrineMex.Utilities.Wmi
{
    /// <summary>
    /// One WMI object as property name / value text (null for an empty property).
    /// </summary>
    public class WmiResultDictionary : Dictionary<string, string>
    {
        public WmiResultDictionary() : base(StringComparer.OrdinalIgnoreCase)
        {
        }
    }
}
