/*
 * Compile-time build metadata identifying the Networking assembly; consts are inlined into
 * callers, so changes need their recompilation.
 */
using Rebex;
using System.Reflection;

internal static class RebexNetworkingBuild
{
	public const RebexProduct Product = RebexProduct.Networking;

	public const string AssemblyName = "Rebex.Networking";

	public const int BuildNumber = 6264;

	public const string BuildLabel = "(Hotfix Build 6264)";

	public const string TargetFramework = ".NET 4.0-4.6";
}
