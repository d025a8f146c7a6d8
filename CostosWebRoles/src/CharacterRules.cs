using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The character rules of RegistrationForm: a password needs a digit (HasDigit), an upper-case (HasUpper) and a
/// lower-case letter (HasLower); a user name may hold no white space (HasWhiteSpace is true when it does).
/// </summary>
internal static class CharacterRules
{
	public static bool HasDigit(string text) => text.Any(char.IsDigit);
	public static bool HasUpper(string text) => text.Any(char.IsUpper);
	public static bool HasLower(string text) => text.Any(char.IsLower);
	public static bool HasWhiteSpace(string text) => text.Any(char.IsWhiteSpace);
}

internal static class CollectionHelper
{
	public static bool HasAny<T>(IEnumerable<T> items) => items.Any();
}
