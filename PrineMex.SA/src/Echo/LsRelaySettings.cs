/*
 * Process-wide, settable relay URL and Auth0 credentials, all null until set; every caller shares
 * the same values.
 */
namespace PrineMex.SA.Echo;

public static class LsRelaySettings
{
	public static string Url { get; set; } = null;

	public static string Auth0Domain { get; set; } = null;

	public static string Auth0ClientId { get; set; } = null;

	public static string Auth0ClientSecret { get; set; } = null;

	public static string Auth0Audience { get; set; } = null;
}
