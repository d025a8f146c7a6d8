using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The character rules of RegistrationForm: a password needs a digit (ys), an upper-case (yt) and a lower-case
/// letter (yu); a user name may hold no white space (yv is true when it does).
/// </summary>
internal static class CharacterRules
{
	public static bool ys(string text) => text.Any(char.IsDigit);
	public static bool yt(string text) => text.Any(char.IsUpper);
	public static bool yu(string text) => text.Any(char.IsLower);
	public static bool yv(string text) => text.Any(char.IsWhiteSpace);
}

internal static class CollectionHelper
{
	public static bool bfm<T>(IEnumerable<T> items) => items.Any();
}
