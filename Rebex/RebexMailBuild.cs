/*
 * Compile-time build metadata for the Mail assembly; as consts, the values are copied into
 * referencing assemblies when they build.
 */
using Rebex;
using System.Reflection;

internal static class RebexMailBuild
{
	public const RebexProduct Product = RebexProduct.Mail;

	public const string AssemblyName = "Rebex.Mail";

	public const int BuildNumber = 6264;

	public const string BuildLabel = "(Hotfix Build 6264)";

	public const string TargetFramework = ".NET 4.0-4.6";
}
