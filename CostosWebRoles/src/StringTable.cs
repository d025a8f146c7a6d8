/// <summary>
/// The tool's strings are stored encrypted and looked up by number; they are not recovered here, so each one stands
/// as a placeholder naming its number (the SQL, XML paths and captions of RegistrationForm among them).
/// </summary>
internal static class StringTable
{
	public static string bfc(int id)
	{
		return "[string " + id + "]";
	}
}
