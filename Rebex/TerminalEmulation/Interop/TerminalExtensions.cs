using System.Runtime.InteropServices;

namespace Rebex.TerminalEmulation.Interop
{
	/// <summary>
	/// Extensions for <seealso cref="ITerminal" />
	/// </summary>
	[ComVisible(false)]
	public static class TerminalExtensions
	{
		/// <summary>
		/// Sets the custom screen.
		/// </summary>
		/// <param name="terminal">The terminal.</param>
		/// <param name="screen">The custom screen rendering the data.</param>
		public static void SetCustomScreen(this ITerminal terminal, IScreen screen)
		{
			// A terminal that is neither type is left unchanged, with no error.
			var vt = terminal as VirtualTerminal;
			if (vt != null)
				vt.SetCustomScreen(screen);

			var tc = terminal as TerminalControl;
			if (tc != null)
				tc.SetCustomScreen(screen);
		}
	}
}
