/*
 * Holds the native OS and NativeLM strings, either of which may be null.
 */
namespace Ralvorix.PassiveScanning.Domain
{
	public class SmbData
	{
		public string? NativeOs { get; set; }

		public string? NativeLM { get; set; }
	}
}
