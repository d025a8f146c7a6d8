using System.Windows.Forms;
using System.Drawing;

#region Reflection obfuscation
#pragma warning disable IDE0060
#pragma warning disable IDE0022
#pragma warning disable IDE0019
#pragma warning disable IDE1006
#pragma warning disable IDE0007
#pragma warning disable IDE0057
#pragma warning disable IDE0008
#endregion
namespace Rebex.TerminalEmulation
{
    /// <summary>
    /// No-op surface: nothing is drawn, and Z returns null rather than an empty array, so callers
    /// must handle null.
    /// </summary>
    internal class UXO : KXO
    {
        public UXO()
        {
            IsDummy = true;
        }

        public override Rectangle[] Z(int sourceX, int sourceY, int width, int height, int targetX, int targetY)
        {
            return null;
        }

        public override void I(BMO brush, int x, int y, int width, int height) { }

        public override void B(char character, int x, int y, TerminalFont font, FontStyle style, BMO foreground, BMO background) { }
    }
}
