using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Rebex
{
	/// <summary>
	/// Start-up hook of the components and their version info.
	/// </summary>
	internal static class ComponentInfo
	{
		private static int _initialized;

		/// <summary>
		/// Runs once per process: makes the legacy code pages (IBM437, windows-125x, ...) the
		/// terminal and mail code asks for available.
		/// </summary>
		public static void EnsureInitialized()
		{
			if (System.Threading.Interlocked.Exchange(ref _initialized, 1) != 0)
				return;
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		}

		public static Version GetVersion(Type type)
		{
			Version v = type.Assembly.GetName().Version ?? new Version(0, 0);
			return new Version(Math.Max(v.Major, 0), Math.Max(v.Minor, 0), RebexNetworkingBuild.BuildNumber, 0);
		}
	}

	/// <summary>
	/// Encodings used by the protocols.
	/// </summary>
	internal static class EncodingTools
	{
		public static readonly Encoding ASCII = Encoding.ASCII;

		public static readonly Encoding Default = new UTF8Encoding(false);

		public static Encoding GetEncoding(string name)
		{
			ComponentInfo.EnsureInitialized();
			return Encoding.GetEncoding(name);
		}

		/// <summary>
		/// True for single-byte encodings, where each byte stands for one character.
		/// </summary>
		public static bool IsSupported(Encoding encoding)
		{
			return encoding.IsSingleByte;
		}

		/// <summary>
		/// Fills the array with the characters of the byte values 0..n-1 in the encoding.
		/// </summary>
		public static void GetChars(Encoding encoding, char[] chars)
		{
			var bytes = new byte[chars.Length];
			for (int i = 0; i < bytes.Length; i++)
				bytes[i] = (byte)i;
			encoding.GetChars(bytes, 0, bytes.Length, chars, 0);
		}
	}

	internal static class ArrayTools
	{
		public static byte[] ReverseByteArray(byte[] data)
		{
			var copy = (byte[])data.Clone();
			Array.Reverse(copy);
			return copy;
		}
	}

	internal static partial class DnsHelper
	{
		/// <summary>
		/// The socket error text with its error name, e.g. "Connection refused (ConnectionRefused)".
		/// </summary>
		public static string FormatErrorMessage(System.Net.Sockets.SocketException e)
		{
			return string.Format("{0} ({1}).", e.Message.TrimEnd('.'), e.SocketErrorCode);
		}
	}

	/// <summary>
	/// The products merged into this assembly, as named by the Rebex*Build constants.
	/// </summary>
	internal enum RebexProduct
	{
		Common, // Common
		Ews, // Ews
		Imap, // Imap
		Mail, // Mail
		Networking, // Networking
		Pop3, // Pop3
		Smtp, // Smtp
	}

	/// <summary>
	/// Platform facts and small scheduling helpers.
	/// </summary>
	internal static partial class PlatformHelper
	{
		/// <summary>
		/// True on platforms other than Windows (no SSPI, no Windows certificate stores).
		/// </summary>
		/// <summary>
		/// The culture used to format messages.
		/// </summary>
		public static System.Globalization.CultureInfo MessageCulture { get { return System.Globalization.CultureInfo.InvariantCulture; } }

		public static bool IsNonWindows { get { return !RuntimeInformation.IsOSPlatform(OSPlatform.Windows); } }

		/// <summary>
		/// Line separator of log and error texts.
		/// </summary>
		public static string NewLine { get { return Environment.NewLine; } }

		/// <summary>
		/// Checks a buffer argument: not null, and offset and count within it.
		/// </summary>
		public static void CheckBufferArguments(byte[] buffer, int offset, int count)
		{
			if (buffer == null)
				throw new ArgumentNullException("buffer");
			if (offset < 0 || offset > buffer.Length)
				throw new ArgumentOutOfRangeException("offset", offset, "Argument is out of range of valid values.");
			if (count < 0 || count > buffer.Length - offset)
				throw new ArgumentOutOfRangeException("count", count, "Argument is out of range of valid values.");
		}

		/// <summary>
		/// Runs the action once after the delay on a pool thread; an exception goes to the error handler.
		/// </summary>
		public static void RunAfterDelay(Action action, Action<Exception> onError, int delay)
		{
			Timer timer = null;
			timer = new Timer(_ =>
			{
				timer.Dispose();
				try
				{
					action();
				}
				catch (Exception e)
				{
					onError(e);
				}
			}, null, Timeout.Infinite, Timeout.Infinite);
			timer.Change(delay, Timeout.Infinite);
		}
	}
}
