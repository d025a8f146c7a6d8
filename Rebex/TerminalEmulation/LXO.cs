/*
 * Paints terminal character cells and filled rectangles with GDI+. It draws either onto a WinForms
 * control backed by an off-screen 32-bit bitmap, or straight onto a given Graphics or bitmap with
 * no back buffer. In control mode a glyph is drawn into the buffer and then its cell is copied to
 * the screen, and fills go to both surfaces. The buffer therefore holds what was painted, and Z
 * can scroll by copying within it. Drawing, resizing and most of disposal run under syncRoot, so
 * size-change events and drawing calls do not overlap.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Rebex.TerminalEmulation
{
    internal class LXO : KXO
    {
        private readonly Control control;
        private Graphics graphics;
        private readonly bool ownsGraphics;
        private bool disposed;
        private Bitmap buffer;
        private Graphics bufferGraphics;
        private object syncRoot;

        public LXO(Control control)
        {
            this.graphics = control.CreateGraphics();
            // The buffer is at least 320x240 even for a smaller control, so a 100x50 control still
            // gets a 320x240 bitmap.
            this.buffer = new Bitmap(Math.Max(control.Width, 320), Math.Max(control.Height, 240), PixelFormat.Format32bppArgb);
            this.bufferGraphics = Graphics.FromImage(this.buffer);
            this.bufferGraphics.SmoothingMode = SmoothingMode.HighSpeed;
            this.bufferGraphics.TextRenderingHint = TextRenderingHint.SystemDefault;
            this.control = control;
            // The screen Graphics is recreated on each resize; OC removes this handler.
            this.control.SizeChanged += OnControlSizeChanged;
            this.syncRoot = new object();
        }

        /// <summary>
        /// Owns the Graphics it creates from the bitmap, so OC disposes it.
        /// </summary>
        public LXO(Bitmap bitmap)
                : this(Graphics.FromImage(bitmap), true)
        {
        }

        public LXO(Graphics graphics, bool ownsGraphics)
        {
            this.IsDummy = false;
            this.graphics = graphics;
            this.ownsGraphics = ownsGraphics;
            this.graphics.SmoothingMode = SmoothingMode.HighSpeed;
            this.graphics.TextRenderingHint = TextRenderingHint.SystemDefault;
            this.syncRoot = new object();
        }

        private void OnControlSizeChanged(object sender, EventArgs e)
        {
            lock (syncRoot)
            {
                // Only the control constructor creates a buffer, so this returns at once in
                // Graphics and bitmap modes.
                if (buffer == null)
                {
                    return;
                }

                this.graphics.Dispose();
                this.graphics = this.control.CreateGraphics();
            }
        }

        public override void M(int width, int height)
        {
            lock (syncRoot)
            {
                // Replaces the back buffer with one of exactly the given size, with no 320x240
                // minimum. Earlier content is discarded, not copied, and without a buffer nothing
                // happens.
                if (!(buffer != null))
                {
                    return;
                }

                bufferGraphics.Dispose();
                buffer.Dispose();
                Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                Graphics newGraphics = Graphics.FromImage(bitmap);
                buffer = bitmap;
                bufferGraphics = newGraphics;
            }
        }

        /// <summary>
        /// Runs only once. Later calls return at once, even with disposing true. Nothing is
        /// released when ownsGraphics is false and no control is used.
        /// </summary>
        protected override void OC(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            disposed = true;
            if (!disposing || (!ownsGraphics && this.control == null))
            {
                return;
            }

            lock (syncRoot)
            {
                if (this.control != null)
                {
                    this.control.SizeChanged -= OnControlSizeChanged;
                }

                // In control mode this Graphics came from the control, so it is released even
                // though ownsGraphics is false.
                this.graphics.Dispose();
                if (buffer != null)
                {
                    bufferGraphics.Dispose();
                    buffer.Dispose();
                }
            }
        }

        public override void B(char character, int x, int y, TerminalFont font, FontStyle style, BMO foreground, BMO background)
        {
            lock (this.syncRoot)
            {
                // Calls after disposal are ignored, so released objects are not touched.
                if (disposed)
                {
                    return;
                }

                // The glyph goes to the buffer when one exists. Only its cell is then copied to
                // the screen, for example 8x16 pixels at (16,32) for an 8x16 font.
                font.PC(this.bufferGraphics ?? this.graphics, IntPtr.Zero, character, x, y, style, foreground, background);
                if (this.bufferGraphics != null)
                {
                    Flush(this.bufferGraphics);
                    Rectangle rectangle = new Rectangle(x, y, font.Width, font.Height);
                    this.graphics.DrawImage(buffer, x, y, rectangle, GraphicsUnit.Pixel);
                }

                Flush(this.graphics);
            }
        }

        public override void I(BMO brush, int x, int y, int width, int height)
        {
            lock (this.syncRoot)
            {
                if (disposed)
                {
                    return;
                }

                // Filled on screen and in the buffer so a later scroll copies the filled area too.
                this.graphics.FillRectangle(brush.Q, x, y, width, height);
                Flush(this.graphics);
                if (this.bufferGraphics != null)
                {
                    this.bufferGraphics.FillRectangle(brush.Q, x, y, width, height);
                    Flush(this.bufferGraphics);
                }
            }
        }

        public override Rectangle[] Z(int sourceX, int sourceY, int width, int height, int targetX, int targetY)
        {
            lock (this.syncRoot)
            {
                // Scrolling only works in control mode with a buffer; otherwise nothing is drawn.
                if (!disposed && this.control != null && this.bufferGraphics != null)
                {
                    Rectangle rectangle = new Rectangle(sourceX, sourceY, width, height);
                    Rectangle rectangle2 = new Rectangle(targetX, targetY, width, height);
                    // Moves the source block inside the buffer, then copies the target block to
                    // the screen, so the screen is never read back. For example, moving 640x464
                    // from (0,16) to (0,0) shifts content up one 16-pixel row.
                    this.bufferGraphics.DrawImage(buffer, targetX, targetY, rectangle, GraphicsUnit.Pixel);
                    Flush(this.bufferGraphics);
                    this.graphics.DrawImage(buffer, targetX, targetY, rectangle2, GraphicsUnit.Pixel);
                    Flush(this.graphics);
                }

                // Returns an empty array whether or not anything was drawn.
                return new Rectangle[0];
            }
        }

        private void Flush(Graphics target)
        {
            target.Flush();
        }
    }
}
