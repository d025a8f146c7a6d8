/*
 * Compile-time build metadata for the Pop3 assembly; as consts, the values are copied into
 * referencing assemblies when they build.
 */
using Rebex;
using System.Reflection;

internal static class RebexPop3Build
{
	public const RebexProduct Product = RebexProduct.Pop3;

	public const string AssemblyName = "Rebex.Pop3";

	public const int BuildNumber = 6264;

	public const string BuildLabel = "(Hotfix Build 6264)";

	public const string TargetFramework = ".NET 4.0-4.6";
}
