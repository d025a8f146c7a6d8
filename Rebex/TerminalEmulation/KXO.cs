using System;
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
    internal abstract class KXO : IDisposable
    {
        /// <summary>
        /// UXO sets this to true and GXO sets it to false in their constructors.
        /// </summary>
        private bool isDummy;

        public abstract Rectangle[] Z(int sourceX, int sourceY, int width, int height, int targetX, int targetY);
        public abstract void I(BMO brush, int x, int y, int width, int height);
        public abstract void B(char character, int x, int y, TerminalFont font, FontStyle style, BMO foreground, BMO background);

        protected KXO() { }

        internal bool IsDummy
        {
            get
            {
                return isDummy;
            }
            set
            {
                isDummy = value;
            }
        }

        public virtual void M(int width, int height) { }
        public virtual void DC() { }
        public virtual void WC() { }
        public virtual void YC() { }

        public static KXO AC()
        {
            return new UXO();
        }

        public static KXO AC(Control control)
        {
            if (control == null)
                throw new ArgumentNullException("control");
            else if (HMO.AC)
                return new GXO(control);
            else
                return new LXO(control);
        }

        public static KXO AC(Bitmap bitmap)
        {
            if (bitmap == null)
                throw new ArgumentNullException("bitmap");
            else if (HMO.AC)
                return new GXO(bitmap);
            else
                return new LXO(bitmap);
        }

        internal static KXO AC(Graphics graphics, bool ownsGraphics)
        {
            if (graphics == null)
                throw new ArgumentNullException("graphics");
            else if (HMO.AC)
                return new GXO(graphics, ownsGraphics);
            else
                return new LXO(graphics, ownsGraphics);
        }

        /// <summary>
        /// Finalization is suppressed after OC(true), so OC is not called again by the finalizer.
        /// </summary>
        public void Dispose()
        {
            OC(true);
            GC.SuppressFinalize(this);
        }

        ~KXO()
        {
            OC(false);
        }

        protected virtual void OC(bool disposing) { }
    }
}
