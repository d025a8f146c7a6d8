namespace PrineMex.Utilities.Strings
{
    public static partial class StringExtensions
    {
        /// <summary>
        /// The string with its first character in upper case (as the console's Strings.UCaseFirst); null gives empty.
        /// </summary>
        public static string UCaseFirst(this string value)
        {
            return string.IsNullOrEmpty(value) ? string.Empty : char.ToUpper(value[0]) + value.Substring(1);
        }
    }
}
