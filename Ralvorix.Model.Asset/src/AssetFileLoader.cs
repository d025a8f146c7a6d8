/*
 * Reads a JSON resource embedded in this assembly and returns its whole text as one string.
 */
namespace Ralvorix.Model.Asset
{
	using System.IO;
	using System.Linq;
	using System.Reflection;

	public static class AssetFileLoader
	{

		// Load embedded JSON model from JSON file
		public static string LoadFile()
		{
			// The resource name must match the embedded file's full manifest name exactly.
			using (var stream = Assembly.GetAssembly(typeof(AssetFileLoader)).GetManifestResourceStream("Ralvorix.Model.Asset.Content.json"))
			{
				using (var reader = new StreamReader(stream))
				{
					return reader.ReadToEnd();
				}
			}
		}
	}
}
