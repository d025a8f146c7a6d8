/*
 * Compile-time build metadata for the Imap assembly; as consts, the values are copied into
 * referencing assemblies when they build.
 */
using Rebex;
using System.Reflection;

internal static class RebexImapBuild
{
	public const RebexProduct Product = RebexProduct.Imap;

	public const string AssemblyName = "Rebex.Imap";

	public const int BuildNumber = 6264;

	public const string BuildLabel = "(Hotfix Build 6264)";

	public const string TargetFramework = ".NET 4.0-4.6";
}
