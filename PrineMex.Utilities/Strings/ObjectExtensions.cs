namespace PrineMex.Utilities.Strings
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// ToString of the value, or null for null.
        /// </summary>
        public static string ToStringNullChecked(this object value)
        {
            return value?.ToString();
        }
    }
}
