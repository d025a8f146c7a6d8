/*
 * Draws terminal output onto a control, a bitmap or a Graphics by taking the Graphics' device
 * context and passing it to HMO calls. For a control it also scrolls an area and returns the
 * rectangles reported in the resulting region. The device context and region handle are taken in
 * the constructor only when HMO.AC is true, and OC releases them. Every drawing override does
 * nothing once the object is disposed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Security;
using System.Drawing.Drawing2D;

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
    internal class GXO : KXO
    {
		private readonly Control control;
		private readonly IntPtr controlHandle;
		private readonly Graphics graphics;
		private readonly bool ownsGraphics;
		private IntPtr hdc;
		private IntPtr region;
		private readonly Matrix matrix;
		private bool disposed;

		/// <summary>
		/// The Graphics is created from the control and owned by this object. The control handle is
		/// kept for scrolling; objects built from a bitmap or a Graphics have no control, and Z
		/// returns an empty array for them.
		/// </summary>
		public GXO(Control control)
			: this(control.CreateGraphics(), true)
		{
			this.control = control;
			controlHandle = this.control.Handle;
		}

		public GXO(Bitmap bitmap)
			: this(Graphics.FromImage(bitmap), true) { }

		[SecuritySafeCritical]
		public GXO(Graphics graphics, bool ownsGraphics)
		{
			IsDummy = false;
			this.graphics = graphics;
			this.ownsGraphics = ownsGraphics;
			// The device context stays held for the object's whole lifetime and is released only
			// in OC.
			hdc = HMO.AC ? this.graphics.GetHdc() : IntPtr.Zero;
			if (HMO.AC)
				region = HMO.IC(0, 0, 0, 0);
			matrix = new Matrix();
			HMO.ZC(hdc, 6);
			HMO.VC(hdc, 2);
		}

		/// <summary>
		/// Runs once. The device context and an owned Graphics are released only on an explicit
		/// Dispose, where disposing is true. The region handle is deleted on both paths, including
		/// from the finalizer.
		/// </summary>
		protected override void OC(bool disposing)
		{
			if (disposed)
				return;
			disposed = true;
			if (disposing)
			{
				graphics.ReleaseHdc(hdc);
				hdc = IntPtr.Zero;
				if (ownsGraphics)
					graphics.Dispose();
			}
			DeleteRegion();
		}

		[SecuritySafeCritical]
		private void DeleteRegion()
		{
			if (region != IntPtr.Zero)
			{
				HMO.KC(region);
				region = IntPtr.Zero;
			}
		}

		public override void DC()
		{
			FlushGdi();
		}

		[SecuritySafeCritical]
		private void FlushGdi()
		{
			HMO.GC();
		}

		public override void B(char character, int x, int y, TerminalFont font, FontStyle style, 
								   BMO foreground, BMO background)
		{
			if (disposed)
				return;

			font.PC(null, hdc, character, x, y, style, foreground, background);
		}

		public override void I(BMO brush, int x, int y, int width, int height)
		{
			if (disposed)
				return;
			FillRectangle(brush, x, y, width, height);
		}

		[SecuritySafeCritical]
		private void FillRectangle(BMO brush, int x, int y, int width, int height)
		{
			HMO.ZMO rect = new HMO.ZMO(x, y, width, height);
			HMO.RC(hdc, ref rect, brush.R);
		}

		public override Rectangle[] Z(int sourceX, int sourceY, int width, int height, int targetX, int targetY)
		{
			if (disposed || control == null)
				return new Rectangle[0];
			return ScrollAndGetInvalidated(sourceX, sourceY, width, height, targetX, targetY);
		}

		[SecuritySafeCritical]
		private Rectangle[] ScrollAndGetInvalidated(int sourceX, int sourceY, int width, int height, int targetX, int targetY)
		{
			Rectangle source = new Rectangle(sourceX, sourceY, width, height);
			Rectangle target = new Rectangle(targetX, targetY, width, height);
			HMO.ZMO rect;
			if (sourceX == targetX || sourceY == targetY)
			{
				if (source.IntersectsWith(target))
				{
					rect = new HMO.ZMO(Rectangle.Union(target, source));
				}
				else
				{
					rect = new HMO.ZMO(target);
				}
			}
			else
			{
				rect = new HMO.ZMO(target);
			}
			
			// The offsets are target minus source; moving from y=10 to y=0 gives -10.
			HMO.JC(controlHandle, targetX - sourceX, targetY - sourceY, IntPtr.Zero, ref rect, region, IntPtr.Zero, 0u);
			// The using disposes the managed Region, while the region field itself is deleted only
			// by DeleteRegion.
			using (Region updateRegion = Region.FromHrgn(region))
			{
				RectangleF[] scans = updateRegion.GetRegionScans(matrix);
				Rectangle[] result = new Rectangle[scans.Length];
				for (int i = 0; i < result.Length; i++)
				{
					RectangleF scan = scans[i];
					// Each scan rectangle is truncated to whole pixels by the int casts.
					result[i] = new Rectangle((int)scan.X, (int)scan.Y, (int)scan.Width, (int)scan.Height);
				}
				return result;
			}
		}
	}
	
}
