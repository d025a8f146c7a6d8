/*
 * Reads the JSON resource embedded in this class's own assembly and returns its full text.
 */
using System.IO;
using System.Reflection;

namespace Ralvorix.Model.AssetCommon
{
	public static class AssetCommonFileLoader
	{
		public static string LoadFile()
		{
			using Stream stream = Assembly.GetAssembly(typeof(AssetCommonFileLoader)).GetManifestResourceStream("Ralvorix.Model.AssetCommon.Content.json");
			using StreamReader reader = new(stream);

			return reader.ReadToEnd();
		}
	}
}
