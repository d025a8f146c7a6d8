/*
 * Returns the full text of a JSON resource embedded in this assembly, read again on each call.
 */
using System.IO;
using System.Reflection;

namespace Ralvorix.Model.AsServer
{
	public static class AsServerFileLoader
	{
		public static string LoadFile()
		{
			using Stream stream = Assembly.GetAssembly(typeof(AsServerFileLoader)).GetManifestResourceStream("Ralvorix.Model.AsServer.Contents.json");
			using StreamReader streamReader = new StreamReader(stream);

			// The using declarations dispose the reader and the stream once this returns.
			return streamReader.ReadToEnd();
		}
	}
}
