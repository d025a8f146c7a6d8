using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Rebex.TerminalEmulation
{
	#region NativeMethods declaration
	/// <summary>
	/// Windows API constants and functions used by the terminal display.
	/// </summary>
	internal class NativeMethods
	{
		#region Windows API constant definitions and functions

		public const int WHEEL_DELTA = 120;

		public const int WM_PAINT = 0x000F;

		public const int WM_ERASEBKGND = 0x0014;

		public const int WM_KEYDOWN = 0x0100;

		public const int WM_USER = 0x0400;

		public const int SB_HORZ = 0, SB_VERT = 1, SB_CTL = 2, SB_BOTH = 3;

		public const int SW_SCROLLCHILDREN = 0x0001, SW_INVALIDATE = 0x0002;

		public const int ETO_OPAQUE = 0x0002, ETO_CLIPPED = 0x0004;

		public const int TA_LEFT = 0, TA_RIGHT = 2, TA_CENTER = 6;

		public const int TA_TOP = 0, TA_BOTTOM = 8, TA_BASELINE = 24;

		private static bool? isWindowsNT;

		/// <summary>
		/// Posts a message to the specified window's message queue and
		/// then returns without waiting for the window to process the
		/// message.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		public static extern int PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Scrolls the contents of the specified window's client area.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		public static extern int ScrollWindowEx(IntPtr hWnd, int dx, int dy, IntPtr pScroll,
												ref RECT pClip, IntPtr hRgnUpdate, IntPtr pUpdate, uint dwScroll);

		/// <summary>
		/// Fills a rectangle by using the specified brush. 
		/// This function includes the left and top borders, 
		/// but excludes the right and bottom borders of the rectangle. 
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		public static extern int FillRect(IntPtr hdc, ref RECT rc, IntPtr hBrush);

		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hDc, IntPtr hObject);

		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		public static extern int DeleteObject(IntPtr hObject);

		[System.Runtime.InteropServices.DllImport("gdi32.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
		public extern static int ExtTextOutW(IntPtr hdc, int x, int y, int w, ref RECT rc,
										  ref char str, int len, IntPtr pdx);

		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		public static extern int GdiFlush();

		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		public static extern IntPtr CreatePatternBrush(IntPtr hbm);

		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		public static extern IntPtr CreateBitmap(int width, int height, int planes, int bits, byte[] pattern);

		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		public static extern int SetTextColor(IntPtr hdc, int crColor);

		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		public static extern int SetBkColor(IntPtr hdc, int crColor);

		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		public static extern int SetBkMode(IntPtr hdc, int iBkMode);

		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		public static extern int SetTextAlign(IntPtr hdc, int fMode);

		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		public static extern IntPtr CreateSolidBrush(int crColor);

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		public static extern int GetUpdateRgn(IntPtr hdc, IntPtr hrgn, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Bool)] bool fErase);

		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		public static extern IntPtr CreateRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect);

		[System.Runtime.InteropServices.DllImport("gdiplus.dll", EntryPoint = "GdipSetImagePalette", ExactSpelling = true)]
		internal static extern int GdipSetImagePalette(IntPtr image, IntPtr palette);
		#endregion

		private NativeMethods()
		{
		}

		/// <summary>
		/// Gets a value indicating whether the current platform is Windows NT.
		/// </summary>
		public static bool IsWindowsNT
		{
			get
			{
				if (!isWindowsNT.HasValue)
				{
					// The platform check is made once and cached; the unsynchronized cache only
					// recomputes the same value.
					isWindowsNT = Environment.OSVersion.Platform == PlatformID.Win32NT;
				}
				return isWindowsNT.Value;
			}
		}

		#region Windows API constant and functions wrapper structure

		/// <summary>
		/// The RECT structure defined by Windows API.
		/// </summary>
		public struct RECT
		{
			/// <summary>
			/// The left boundary.
			/// </summary>
			private int left;

			/// <summary>
			/// The top boundary.
			/// </summary>
			private int top;

			/// <summary>
			/// The right boundary.
			/// </summary>
			private int right;

			/// <summary>
			/// The bottom boundary.
			/// </summary>
			private int bottom;

			/// <summary>
			/// Ctor.
			/// </summary>
			/// <param name="x">The left boundary.</param>
			/// <param name="y">The top boundary.</param>
			/// <param name="width">The width of the structure.</param>
			/// <param name="height">The height of the structure</param>
			public RECT(int x, int y, int width, int height)
			{
				this.left = x;
				this.top = y;
				// The right and bottom edges are exclusive, as FillRect expects, so width and
				// height are not reduced by one.
				this.right = x + width;
				this.bottom = y + height;
			}

			/// <summary>
			/// Ctor.
			/// </summary>
			/// <param name="rect">The rectangle acting as a basis.</param>
			public RECT(Rectangle rect) :
				this(rect.X, rect.Y, rect.Width, rect.Height)
			{ }

			/// <summary>
			/// Offsets the left, top, right and bottom coordinates of
			/// the structure by the specified amounts.
			/// </summary>
			/// <param name="x">The horizontal offset.</param>
			/// <param name="y">The vertical offset.</param>
			public void Offset(int x, int y)
			{
				this.left += x;
				this.top += y;
				this.right += x;
				this.bottom += y;
			}
		}

		#endregion
	}

	#endregion

	/// <summary>
	/// <b>GdiMarker</b> wraps the Windows resource or a managed brush.
	/// </summary>
	internal class GdiMarker : IDisposable
	{
		/// <summary>
		/// Owned GDI object handle; it is deleted on dispose or finalization.
		/// </summary>
		private IntPtr hObject;

		private Brush brush;

		public GdiMarker()
		{
		}

		#region Properties
		public IntPtr Handle
		{
			get
			{
				return hObject;
			}
		}

		public Brush Brush
		{
			get
			{
				return brush;
			}
		}
		#endregion

		protected void SetHandle(IntPtr handle)
		{
			hObject = handle;
		}

		protected void SetBrush(Brush brush)
		{
			this.brush = brush;
		}

		#region IDisposable Members

		~GdiMarker()
		{
			Dispose(false);
		}

		[System.Security.SecuritySafeCritical]
		protected virtual void Dispose(bool disposing)
		{
			// The native handle is released on both paths, but the managed brush only when
			// disposing, because the finalizer must not touch other managed objects.
			if (hObject != IntPtr.Zero)
			{
				NativeMethods.DeleteObject(hObject);
				hObject = IntPtr.Zero;
			}
			if (disposing)
			{
				if (brush != null)
				{
					brush.Dispose();
					brush = null;
				}
			}
		}

		public void Dispose()
		{
			// Take yourself off the Finalization queue 
			// to prevent finalization code for this object
			// from executing a second time.
			Dispose(true);

			GC.SuppressFinalize(this);
		}

		#endregion
	}

	/// <summary>
	/// A pattern brush created from a monochrome bitmap.
	/// </summary>
	internal class ImageBrush : GdiMarker
	{
		[System.Security.SecuritySafeCritical]
		public ImageBrush(int width, int height, byte[] pattern)
		{
			// Outside Windows NT no handle is created and Handle stays zero.
			if (NativeMethods.IsWindowsNT)
			{
				// The bitmap is kept because the pattern brush does not own it; it is deleted
				// separately after the brush handle in Dispose.
				patternBitmap = NativeMethods.CreateBitmap(width, height, 1, 1, pattern);

				IntPtr patternBrush = NativeMethods.CreatePatternBrush(patternBitmap);

				SetHandle(patternBrush);
			}
		}

		[System.Security.SecuritySafeCritical]
		protected override void Dispose(bool disposing)
		{
			// The base deletes the brush first, so the bitmap is deleted only after nothing uses
			// it.
			base.Dispose(disposing);

			if (patternBitmap != IntPtr.Zero)
			{
				int result = NativeMethods.DeleteObject(patternBitmap);
				patternBitmap = IntPtr.Zero;
			}
		}

		private IntPtr patternBitmap;
	}

	internal class SolidBrush : GdiMarker
	{
		private int solidColorRef;
		System.Drawing.Color color;

		[System.Security.SecuritySafeCritical]
		public SolidBrush(Color color)
		{
			this.color = color;
			this.solidColorRef = TranslateColorToRGB(color);

			// On Windows NT a GDI brush handle is created; on other platforms a managed brush is
			// used instead, so only one of Handle or Brush is set.
			if (NativeMethods.IsWindowsNT)
			{
				IntPtr hBrush = NativeMethods.CreateSolidBrush(this.solidColorRef);

				SetHandle(hBrush);
			}
			else
			{
				System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(this.color);
				SetBrush(brush);
			}
		}

		private static int TranslateColorToRGB(Color o)
		{
			// Packs the color as a Win32 COLORREF with red in the low byte; for example red 0x12,
			// green 0x34 and blue 0x56 give 0x563412. Alpha is dropped.
			return o.R |
				  (o.G << 8) |
				  (o.B << 16);
		}

		public int ToArgb()
		{
			return color.ToArgb();
		}

		/// <summary>
		/// The brush's color as RGB value
		/// </summary>
		public int ColorRGB
		{
			get
			{
				return solidColorRef;
			}
		}

		/// <summary>
		/// The brush's color
		/// </summary>
		public System.Drawing.Color Color
		{
			get
			{
				return color;
			}
		}
	}
}
