/*
 * Compile-time build metadata identifying the Common assembly; consts are inlined into callers, so
 * changes need their recompilation.
 */
using Rebex;
using System.Reflection;

internal static class RebexCommonBuild
{
	public const RebexProduct Product = RebexProduct.Common;

	public const string AssemblyName = "Rebex.Common";

	public const int BuildNumber = 6264;

	public const string BuildLabel = "(Hotfix Build 6264)";

	public const string TargetFramework = ".NET 4.0-4.6";
}
