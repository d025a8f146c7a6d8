using System.Drawing;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// Point arithmetic helpers.
	/// </summary>
	internal static class TerminalCompositeProviders
	{
		/// <summary>
		/// Returns a position shifted by an offset.
		/// </summary>
		public static Point AddOffset(Point p, Size s)
		{
			// Width is added to X and Height to Y; (3,4) shifted by (1,2) gives (4,6).
			return new Point(p.X + s.Width, p.Y + s.Height);
		}
	}
}
