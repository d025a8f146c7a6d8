using System.Text;

namespace PrineMex.Utilities.Strings
{
    /// <summary>
    /// The cloud link's LecMessageHelper ends a JSON batch that ends in "}," by dropping the comma.
    /// </summary>
    public static class StringBuilderExtensions
    {
        /// <summary>
        /// When the builder ends with ending, its last character (the specific char) is removed; else it stays as it is.
        /// </summary>
        public static StringBuilder RemoveSpecificCharFromStringIfIsLastChar(this StringBuilder builder, string ending)
        {
            if (!string.IsNullOrEmpty(ending) && builder.Length >= ending.Length && builder.ToString(builder.Length - ending.Length, ending.Length) == ending)
            {
                builder.Length--;
            }
            return builder;
        }
    }
}
